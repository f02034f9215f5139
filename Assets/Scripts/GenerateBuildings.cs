/*
 * Spawns random prefab instances and trees over this object's x/z footprint while a target is
 * near, and removes them when it moves away. Update caches the distance to the target, spawns
 * NumberObjects picks from PrefabArray and NumberTrees copies of tree, and parents each one to
 * this object so the teardown can find it. IsPopulated stops the spawn from repeating every frame
 * and gates the teardown, which destroys every child.
 */
using UnityEngine;

public class GenerateBuildings : MonoBehaviour
{
    public GameObject[] PrefabArray;
    public GameObject tree;
    float gridX;
    float gridY;

    public float RenderDistance = 1000.0f;

    public int NumberObjects = 100;
    public int NumberTrees = 100;

    public float distance;
    public GameObject target;

    public bool IsPopulated = false;

    void Start()
    {
        IsPopulated = false;
        gridX = gameObject.transform.localScale.x / 100.0f;
        gridY = gameObject.transform.localScale.z / 100.0f;
    }

    void Update()
    {
        // The distance is refreshed only when AppControls.TimeIndex is a multiple of 15. Other
        // frames reuse the cached value, which is 0 until the first refresh.
        if (AppControls.TimeIndex % 15 == 0)
            distance = Vector3.Distance(transform.position, target.transform.position);

        // With the default RenderDistance of 1000, the block counts as near below 4000 units. The
        // same threshold decides both spawning and clearing.
        if (distance < RenderDistance * 4.0f)
        {
            if (!IsPopulated)
            {
                for (int i = 0; i < NumberObjects; i++)
                {                                         
                    // x and z are uniform over the footprint. For example, a position x of 0 with
                    // a scale x of 200 gives values from -100 to 100.
                    Vector3 pos = new Vector3(Random.Range(gameObject.transform.position.x - gameObject.transform.localScale.x / 2, gameObject.transform.position.x + gameObject.transform.localScale.x / 2), gameObject.transform.position.y, Random.Range(gameObject.transform.position.z - gameObject.transform.localScale.z / 2, gameObject.transform.position.z + gameObject.transform.localScale.z / 2));
                    int ran = Random.Range(0, PrefabArray.Length);

                    var CurrentObject = PrefabArray[ran];

                    GameObject myObject = Instantiate(CurrentObject, pos, Quaternion.identity);
                    myObject.transform.parent = gameObject.transform;
                }

                for (int i = 0; i < NumberTrees; i++)
                {
                    
                    Vector3 pos = new Vector3(Random.Range(gameObject.transform.position.x - gameObject.transform.localScale.x / 2, gameObject.transform.position.x + gameObject.transform.localScale.x / 2), gameObject.transform.position.y + 1, Random.Range(gameObject.transform.position.z - gameObject.transform.localScale.z / 2, gameObject.transform.position.z + gameObject.transform.localScale.z / 2));
                    
                    GameObject myObject = Instantiate(tree, pos, Quaternion.identity);
                    myObject.transform.parent = gameObject.transform;
                }
                             
                IsPopulated = true;
            }

        }
        else if (IsPopulated)
        {
            foreach (Transform child in transform)
                GameObject.Destroy(child.gameObject);

            IsPopulated = false;
        }
        

    }
}
