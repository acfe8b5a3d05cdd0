/*
 * Sets up a mission. Awake instantiates the level prefab chosen by LevelsManager's active city,
 * mission group and mission IDs, then finds the spawn points and moves the player to "PlayerPos",
 * so these tag searches see the new level's objects. Start spawns one target per "TargetData"
 * object and gives the remaining materials to citizens. It then creates a citizen at each initial
 * spawn point and spawns one more every 5 s at a random "Spawn" point.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public Material[] Materials;

    Material[] CitizenMaterials;

    GameObject[] SpawnPoints;
    GameObject[] InitialSpawnPoints;
    GameObject[] Targets;
    GameObject Player;
    GameObject PlayerPos;
    void Awake()
    {
        LevelsManager lm = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<LevelsManager>();
        GameObject.Instantiate(Resources.Load("Levels/" + lm.ActiveCity.Id + "/"+lm.ActiveMissionGroup.Id+ "/"+lm.ActiveMission.Id) as GameObject);
        SpawnPoints = GameObject.FindGameObjectsWithTag("Spawn");
        Player = GameObject.FindGameObjectWithTag("Player");
        PlayerPos = GameObject.FindGameObjectWithTag("PlayerPos");
        Player.transform.position = PlayerPos.transform.position;
        Player.transform.rotation = PlayerPos.transform.rotation;
        InitialSpawnPoints = GameObject.FindGameObjectsWithTag("InitialS");
    }

    void Start()
    {
        Targets = GameObject.FindGameObjectsWithTag("TargetData");
        for (int i = 0; i < Targets.Length; i++)
        {
            GameObject tg = GameObject.Instantiate(Resources.Load("Citizen/tall-l") as GameObject);
            tg.tag = "Target";
            Targets[i].GetComponent<TargetScript>().SetTargetObject(tg);
            int matIndex = Targets[i].GetComponent<TargetScript>().MaterialIndex;
            tg.GetComponent<Citizen>().SetMaterial(Materials[matIndex]);
            // Nulling the used entry reserves each target's material; Materials is changed in
            // place.
            Materials[matIndex] = null;
        }
        // Compacts the non-null materials in order: with 6 materials and targets using indexes 1
        // and 4, CitizenMaterials gets entries 0, 2, 3 and 5. The length assumes every target's
        // MaterialIndex is distinct.
        CitizenMaterials = new Material[Materials.Length - Targets.Length];
        for (int i = 0, j =0; i < CitizenMaterials.Length; i++)
        {
            while (Materials[j] == null)
            {
                j++;
            }
            CitizenMaterials[i] = Materials[j++];
        }
        for (int i = 0; i < InitialSpawnPoints.Length; i++)
        {
            CreateCitizen(InitialSpawnPoints[i].transform.position);
        }
        InvokeRepeating("Spawn",5f,5f);
    }
    void Spawn()
    {
        CreateCitizen(SpawnPoints[Random.Range(0, SpawnPoints.Length)].GetComponent<Transform>().position);
    }

    void CreateCitizen(Vector3 pos)
    {
        GameObject cit = GameObject.Instantiate(Resources.Load("Citizen/tall-l") as GameObject);
        cit.transform.position = pos;
        cit.GetComponent<Citizen>().SetMaterial(CitizenMaterials[Random.Range(0,CitizenMaterials.Length)]);
        cit.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
    }
}
