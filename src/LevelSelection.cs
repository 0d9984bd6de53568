using UnityEngine;

/// <summary>
/// IMPORTANT!
/// this script used screen size and camera angle to correctly display our level select properly as reference.
/// Make sure the camera is using an orthographic projection, otherwise the references will be off
/// 
/// IMPORTANT!
/// This script only work with grids of 4 columns by 5 rows, like a 4x5.
/// </summary>
public class LevelSelection : MonoBehaviour 
{
	public int stageNumber;
	public GameObject button;
	public int buttonQuantity = 20;
	private bool isActive;
	
	private int cols = 5;
	private int rows = 4;
	private float gridWidth;
	private float gridHeight;
	private float horzSpace;
	private float vertSpace;
	
	private float buttonWidth = 5.5f;
	private float frame = 5;
	private float bottomFrame = 1f;

    private void Awake() 
	{

        // set rows and cols to 0 index
        cols = cols - 1;
        rows = rows - 1;

        // find corners of our world space
        var bottomRight = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 10));
        var bottomLeft = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 10));
        var topLeft = Camera.main.ViewportToWorldPoint(new Vector3(0, .82f, 10));

        // world space
        var width = bottomRight.x - bottomLeft.x;
        var height = topLeft.y - bottomLeft.y;

        // set the buttonWidth and height for our grid
        this.frame = width / 20;
        // Abs keeps the spacing positive when the button width is larger than the space left
        // between frames.
        this.gridWidth = Mathf.Abs((width - (frame * 2)) - this.buttonWidth);
        height = (height - this.buttonWidth) - this.bottomFrame;
		
		horzSpace = gridWidth / cols;
		vertSpace = height / rows;
		
		// using our top left corner, start making buttons
        var startPosition = Camera.main.ViewportToWorldPoint(new Vector3(0, .82f, 10));
        startPosition.x += frame;
        int currentCol = 0;
        int currentRow = 0;
        for (int i = 0; i < this.buttonQuantity; i++)
		{
            if (i > 0)
			{
                currentCol++;
            }

            if (currentCol > cols)
			{
				currentRow++;
                startPosition.y -= this.vertSpace;
                currentCol = 0;
            }

            var offset = startPosition;
            offset.x = (startPosition.x + horzSpace * currentCol);
            
            var obj = Instantiate(this.button, offset, Quaternion.identity) as GameObject;

            // This name is the scene LevelLoader loads, so scenes must be named
            // STG_<stage>-LVL_<n>.
            obj.transform.name = "STG_" + stageNumber.ToString() + "-LVL_" + (i + 1).ToString();

            var lvlButton = obj.GetComponent<LevelButton>();
            lvlButton.levelName = (i + 1).ToString();
			lvlButton.stageNum = stageNumber;
			lvlButton.levelNum = (i + 1);
		}
		
		// Scale our background to fill the whole screen
		var topViewPos = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 10));
        var bottomViewPos = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 10));
        var viewWidth = topViewPos.x - bottomViewPos.x;
        var viewHeight = topViewPos.y - bottomViewPos.y;
        var bgObject = GameObject.Find("Background");
		bgObject.transform.localScale = new Vector3(viewWidth, viewHeight, 0.01f);
	}

    /// <summary>
    /// Debug function to reset levels
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Only the first 20 levels are reset, matching the default buttonQuantity.
            for (int i = 1; i <= 20; i++)
            {
                PlayerPrefs.SetInt("STG_" + stageNumber + "-LVL_" + i + "_KeyCount", 0);
            }

            Application.LoadLevel(Application.loadedLevelName);
        }
    }			
}
