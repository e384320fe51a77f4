/*
 * Builds and recycles the endless track. GenerateRoad lays out RoadNum groups of ROAD_SINGLE_NUM
 * segments end to end, placing each at the previous segment's "end" child, and stores them as
 * roadArr[group][index]. Each segment's SmoothMove keeps its 1-based group and its index and calls
 * UpdateRoad once the player is 300 units past it. UpdateRoad moves the segment forward to the end
 * of the segment before it in the ring, so the four groups repeat. RoadRandom selects a variant
 * that swaps the group 1 and group 4 prefabs and their camera backgrounds in PlaneBG.
 */
using UnityEngine;
using System.Collections;

public class RoadManager : MonoBehaviour
{
    /// <summary>
    /// Segments per group. Index 13 (ROAD_SINGLE_NUM - 3) and index 15 (ROAD_SINGLE_NUM - 1) get
    /// special prefabs in GetRoadByID.
    /// </summary>
    public static int ROAD_SINGLE_NUM = 16;
    public static int RoadNum = 4;
    public static float RoadOffset = 217.2f;
    public GameObject A_Road1; 
    public GameObject A_Road4;
    public GameObject Road1;
    public GameObject Road1_13;
    public GameObject Road1_guochang;
    public GameObject Road2;
    public GameObject Road2_1;
    public GameObject Road2_13;
    public GameObject Road2_guochang;


    public GameObject Road3;
    public GameObject Road3_13;
    public GameObject Road3_guochang;
    public GameObject Road4;
    public GameObject Road4_13;
    public GameObject Road4_guochang;
    /// <summary>
    /// A list of groups, each a list of that group's segment GameObjects. It is indexed from 0,
    /// while SmoothMove's type starts at 1.
    /// </summary>
    private System.Collections.ArrayList roadArr = new System.Collections.ArrayList();
    public static RoadManager self;
    /// <summary>
    /// The four camera background planes in group order, filled by setPlanBG; changePlaneBG keeps
    /// exactly one of them active.
    /// </summary>
    public static GameObject[] PlaneBG = new GameObject[4];
    public static int  RoadRandom = 0;

    void Awake()
    {
        self = this;
        if (GameObject.Find("Test"))
        {
            Destroy(GameObject.Find("Test"));
        }
    }

    /// <summary>
    /// setPlanBG must fill PlaneBG before changePlaneBG(0) shows the first group's background, and
    /// the track is rebuilt after that.
    /// </summary>
    public void Reset()
    {
        if (Random.Range(0, 10) >= 0)
        {
            RoadRandom = 0;
            Destroy(A_Road4);

        }
        else
        {
            RoadRandom = 1;
            Destroy(A_Road1);
        }
        setPlanBG(RoadRandom);
        changePlaneBG(0);
        GenerateRoad();
    }
    /// <summary>
    /// Destroys the previous track, then lays out 4 × 16 = 64 segments, each turned 180 degrees
    /// about Y. curRoad carries over from one group to the next, so group 2's first segment starts
    /// at the end of group 1's last segment.
    /// </summary>
    public void GenerateRoad()
    {

        ClearRoad();
        if (roadArr != null)
        {
            roadArr.Clear();
        }
        else
        {
            roadArr = new System.Collections.ArrayList();
        }

        int i,j;
        GameObject curRoad = null;
        for (i = 0; i < RoadNum; i++)
        {
            System.Collections.ArrayList road = new System.Collections.ArrayList();

            for (j = 0; j < ROAD_SINGLE_NUM; j++)
            {
                Vector3 position = new Vector3(0, -0.01f, 0);

                // Only the very first segment has a fixed position, at the origin just below
                // ground level.
                if (i == 0 && j == 0)
                {
                   
                    position = new Vector3(0, -0.01f, 0);
                }
                else
                {
                   
     
                    position = curRoad.transform.FindChild("end").position;
                }

                Quaternion rotation = Quaternion.Euler(0, 180, 0);

                curRoad = GetRoadByID(i + 1, position, rotation, j, RoadRandom);
                // Records the 1-based group and the index on the segment, which SmoothMove later
                // passes back to UpdateRoad.
                curRoad.GetComponent<SmoothMove>().type = i + 1;
                curRoad.GetComponent<SmoothMove>().index = j;
                road.Add(curRoad);
            }
            roadArr.Add(road);
        }
        
    }
    /// <summary>
    /// Variant 0 maps group 1 to Plane01 and group 4 to Plane04; variant 1 swaps those two,
    /// matching the prefab swap in GetRoadByID.
    /// </summary>
    private void setPlanBG(int roadrandom)
    {
        if (roadrandom == 0)
        {
            PlaneBG[0] = GameObject.Find("Main Camera").transform.FindChild("Plane01").gameObject;
            PlaneBG[1] = GameObject.Find("Main Camera").transform.FindChild("Plane02").gameObject;
            PlaneBG[2] = GameObject.Find("Main Camera").transform.FindChild("Plane03").gameObject;
            PlaneBG[3] = GameObject.Find("Main Camera").transform.FindChild("Plane04").gameObject;
           }
        else
        {
            PlaneBG[0] = GameObject.Find("Main Camera").transform.FindChild("Plane04").gameObject;
            PlaneBG[1] = GameObject.Find("Main Camera").transform.FindChild("Plane02").gameObject;
            PlaneBG[2] = GameObject.Find("Main Camera").transform.FindChild("Plane03").gameObject;
            PlaneBG[3] = GameObject.Find("Main Camera").transform.FindChild("Plane01").gameObject;
        }
    }
   /// <summary>
   /// Hides all four planes, then shows one; BGindex must be 0 to 3.
   /// </summary>
   public void changePlaneBG(int BGindex)
    {
        for (int i = 0; i < PlaneBG.Length; i++)
        {
            PlaneBG[i].SetActive(false);
        }
        PlaneBG[BGindex].SetActive(true);
    }
    /// <summary>
    /// Destroys every segment recorded in roadArr; the caller then empties the list.
    /// </summary>
    private void ClearRoad()
    {
        for (int i = 0; i < roadArr.Count; i++)
        {
            System.Collections.ArrayList road = (System.Collections.ArrayList)roadArr[i];
            for (int j = 0; j < road.Count; j++)
            {
                GameObject obj = (GameObject)road[j];
                Destroy(obj);
            }
        }
    }

    /// <summary>
    /// Chooses the prefab for group id at position j: j 13 gets the _13 piece, j 15 the _guochang
    /// piece, and every other j the plain piece. Groups 2 and 3 have no variant, while groups 1 and
    /// 4 use each other's prefabs when roadrandom is 1. An id outside 1 to 4 returns null.
    /// </summary>
    private GameObject GetRoadByID(int id, Vector3 position, Quaternion rotation, int j,int roadrandom)
    {
        GameObject obj = null;

        if (id == 1)
        {
            if (j == ROAD_SINGLE_NUM - 3)
            {
                if (roadrandom == 0)
                {
                    obj = Instantiate(Road1_13, position, rotation) as GameObject;
                }
                else
                {
                    obj = Instantiate(Road4_13, position, rotation) as GameObject;
                }
            }
            else if (j == ROAD_SINGLE_NUM - 1)
            {
                if (roadrandom == 0)
                {
                    obj = Instantiate(Road1_guochang, position, rotation) as GameObject;
                }
                else
                {
                    obj = Instantiate(Road4_guochang, position, rotation) as GameObject;
                }
            }
            else
            {
                if (roadrandom == 0)
                {
                    obj = Instantiate(Road1, position, rotation) as GameObject;
                }
                else
                {
                    obj = Instantiate(Road4, position, rotation) as GameObject;
                }
            }
        }
        else if (id == 2)
        {
            if (j == ROAD_SINGLE_NUM - 3)
            {
                obj = Instantiate(Road2_13, position, rotation) as GameObject;
            }
            else if (j == ROAD_SINGLE_NUM - 1)
            {
                obj = Instantiate(Road2_guochang, position, rotation) as GameObject;
            }
            else
            {
               
                obj = Instantiate(Road2, position, rotation) as GameObject;
            }
        }
        else if (id == 3)
        {
            if (j == ROAD_SINGLE_NUM - 3)
            {
                obj = Instantiate(Road3_13, position, rotation) as GameObject;
            }
            else if (j == ROAD_SINGLE_NUM - 1)
            {
                obj = Instantiate(Road3_guochang, position, rotation) as GameObject;
            }
            else
            {
                obj = Instantiate(Road3, position, rotation) as GameObject;
            }
        }
        else if (id == 4)
        {
            if (j == ROAD_SINGLE_NUM - 3)
            {

  
                if (roadrandom == 0)
                {
                    obj = Instantiate(Road4_13, position, rotation) as GameObject;
                }
                else
                {
                    obj = Instantiate(Road1_13, position, rotation) as GameObject;
                }
            }
            else if (j == ROAD_SINGLE_NUM - 1)
            {
                if (roadrandom == 0)
                {
                    obj = Instantiate(Road4_guochang, position, rotation) as GameObject;
                }
                else
                {
                    obj = Instantiate(Road1_guochang, position, rotation) as GameObject;
                }
            }
            else
            {
                if (roadrandom == 0)
                {
                    obj = Instantiate(Road4, position, rotation) as GameObject;
                }
                else
                {
                    obj = Instantiate(Road1, position, rotation) as GameObject;
                }
            }
        }

        return obj;
    }

    /// <summary>
    /// Moves the segment at (id, index) so that its z equals its predecessor's "end" z, keeping x
    /// and y. Since the player passes segments in order, the predecessor is the farthest segment
    /// ahead, so the recycled segment lands at the front of the track.
    /// </summary>
    public void UpdateRoad(int id, int index)
    {
        System.Collections.ArrayList roadTmp;
        GameObject roadRMV;

        roadTmp = (System.Collections.ArrayList)roadArr[id - 1];
        roadRMV = (GameObject)roadTmp[index];

        System.Collections.ArrayList preIndex = GetPreRoadIndex(id, index);
        roadTmp = (System.Collections.ArrayList)roadArr[(int)preIndex[0]];
        GameObject roadPre = (GameObject)roadTmp[(int)preIndex[1]];


        roadRMV.transform.position = new Vector3(roadRMV.transform.position.x, roadRMV.transform.position.y, roadPre.transform.FindChild("end").position.z);
    }

    /// <summary>
    /// Returns the 0-based [group, index] of the segment before (id, index) in the ring. For
    /// example, (2, 5) gives [1, 4]; (3, 0) gives [1, 15], the last segment of group 2; and (1, 0)
    /// wraps to [3, 15], the last segment of group 4.
    /// </summary>
    private System.Collections.ArrayList GetPreRoadIndex(int id, int index)
    {
        System.Collections.ArrayList list = new System.Collections.ArrayList();

        if(index == 0)
        {
            if(id == 1)
            {
                list.Add(RoadNum - 1);
                list.Add(ROAD_SINGLE_NUM - 1);
            }
            else
            {
                list.Add(id - 2);
                list.Add(ROAD_SINGLE_NUM - 1);
            }
        }
        else
        {
            list.Add(id - 1);
            list.Add(index - 1);
        }

        return list;
    }

}
