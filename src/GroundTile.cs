/*
 * Builds a horizontal row of floor tiles by recursion. Each tile parents itself under ALLTERRAIN
 * and, if more tiles remain, spawns a flipped clone 4 units to the right with a count one lower. A
 * count of 3 therefore yields three tiles.
 */
using UnityEngine;

public class GroundTile : MonoBehaviour {

    public int horizontalTiles;
    public GameObject newTile;

	void Start () {

        name = "FloorTile" + horizontalTiles;

        transform.parent = GameObject.Find("ALLTERRAIN").transform;

        if (horizontalTiles > 1)
        {
            Vector3 _newLoc = transform.position;
            _newLoc.x += 4f;
            GameObject _tileClone = Instantiate(newTile, _newLoc, Quaternion.identity) as GameObject;
            _tileClone.transform.eulerAngles = new Vector3(0, 180, 0);
            GroundTile _groundTile = _tileClone.GetComponent<GroundTile>();
            _groundTile.horizontalTiles = horizontalTiles - 1;
        }

        enabled = false;
	}
}
