/*
 * Draws a minimap each LateUpdate during play. The player marker turns with the player's yaw, and
 * each enemy in _EnemyArray within mf_MiniMapDistance gets a pooled indicator placed at its offset
 * from the player. The pool only grows to the list's length, and spare indicators are moved far
 * off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiniMapHandler : MonoBehaviour {

   public GameObject mg_MapBase;
    public GameObject mg_Player;
    public GameObject mg_PlayerIndicator;
    public GameObject mg_EnemyIndicator;

    private Rect _BaseImgRect;
    private Vector2 v_centerPos;

    private GameObject mg_CurrentLevel;

    private ArrayList _arrEnemyIndicator;

    public float mf_MiniMapDistance = 20f;


    public List<GameObject> _EnemyArray = new List<GameObject>();

    // Use this for initialization
    void Start () {
        v_centerPos = Vector2.zero;
        mg_Player = GameObject.FindGameObjectWithTag("Player");

        mg_CurrentLevel = GameObject.Find("Level");


    }
	
	// Update is called once per frame
	void LateUpdate () {
        // The minimap updates only while the level is in play.
        if (GameManger.instance.buttonClick == GameManger.GameState.ingameState)
        {
            UpdateMinimapPositionBasedOnDistanceBetweenEnemyAndPlayer();
        }
    }


    void UpdateMinimapPositionBasedOnDistanceBetweenEnemyAndPlayer() {

        Vector3 v_PlayerPosition = mg_Player.transform.position;
        Vector3 rotated = mg_Player.transform.localEulerAngles;
        // The marker's Z roll is minus the player's yaw plus 10, so yaw 100 gives -90.
        mg_PlayerIndicator.transform.localEulerAngles = new Vector3(0, 0, -(rotated.y-10));

        if (_EnemyArray == null)
            return;

        // The pool is sized from the list count, null entries included, before any indicator is
        // placed.
        CheckforTotalEnemies(_EnemyArray.Count);
        int iCurrentEnemyArraycount = 0;
        // Indicators go out in list order to enemies in range, so one indicator may mark different
        // enemies on different frames.
        foreach (GameObject obj in _EnemyArray)
        {
            if (obj == null)
                continue;

            Vector3 v_EnemyPosition = obj.transform.position;
            float f_distance = Vector3.Distance(v_EnemyPosition, v_PlayerPosition);

            // Range uses full 3D distance, so height difference counts too.
            if (f_distance <= mf_MiniMapDistance)
            {
                float angle = Mathf.Atan2(v_PlayerPosition.z - obj.transform.position.z, v_PlayerPosition.x - obj.transform.position.x); //Returns the angle in radians whose Tan is z/x.
                float deg = 180 / Mathf.PI * angle;
                if (deg < 0)
                {
                    deg += 360;
                }
                else if (deg > 360)
                {
                    deg -= 360;
                }

                float deltaX = v_PlayerPosition.x - v_EnemyPosition.x;
                float deltaZ = v_PlayerPosition.z - v_EnemyPosition.z;
                // Offsets are scaled so an enemy at the range edge lands 1 unit from the centre.
                // With range 20 and an enemy 10 units along +x, deltaX is -0.5 and the indicator
                // sits at x 0.5.
                deltaX /= mf_MiniMapDistance;
                deltaZ /= mf_MiniMapDistance;

                if (iCurrentEnemyArraycount < _arrEnemyIndicator.Count)
                {

                    GameObject mg_TempEnemyIndicate = (_arrEnemyIndicator[iCurrentEnemyArraycount] as GameObject);
                    mg_TempEnemyIndicate.transform.localPosition = new Vector3(-deltaX, -deltaZ, -0.5f);
                    iCurrentEnemyArraycount++;
                }
            }

        }


        // Indicators not used this frame are parked far outside the map rather than disabled.
        if (iCurrentEnemyArraycount < _arrEnemyIndicator.Count)
        {
            for (int i = iCurrentEnemyArraycount; i < _arrEnemyIndicator.Count; i++)
            {
                GameObject mg_TempEnemyIndicate = (_arrEnemyIndicator[i] as GameObject);
                mg_TempEnemyIndicate.transform.localPosition = new Vector3(10000, 100000, 1);
            }
        }
    }

    /// <summary>
    /// Creates indicators under mg_MapBase until the pool matches iTotalEnemies. A smaller count
    /// leaves extra indicators in the pool, and the parking step hides them.
    /// </summary>
    void CheckforTotalEnemies(int iTotalEnemies) {
        if (_arrEnemyIndicator == null)
        {
            _arrEnemyIndicator = new ArrayList();
            for (int i = 0; i < iTotalEnemies; i++)
            {
                GameObject _mg_EnemyIndicator = Instantiate(mg_EnemyIndicator);
                _mg_EnemyIndicator.transform.parent = mg_MapBase.transform;
                _mg_EnemyIndicator.transform.localPosition = new Vector3(0, 0, 1);
                _arrEnemyIndicator.Add(_mg_EnemyIndicator);
            }
        }
        else
        {
            if (iTotalEnemies > _arrEnemyIndicator.Count)
            {
                int counter = iTotalEnemies - _arrEnemyIndicator.Count;
                for (int i = 0; i < counter; i++)
                {
                    GameObject _mg_EnemyIndicator = Instantiate(mg_EnemyIndicator);
                    _mg_EnemyIndicator.transform.parent = mg_MapBase.transform;
                    _mg_EnemyIndicator.transform.localPosition = new Vector3(0, 0, 1);
                    _arrEnemyIndicator.Add(_mg_EnemyIndicator);
                }
            }
            else
            {
                //Not handling the removal for this case as it has been destroyed 
            }
        }
    }

}
