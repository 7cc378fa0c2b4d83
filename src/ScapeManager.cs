/*
 * Builds pools of scenery for the current scene and lays the first scenery along both sides of the
 * ground. Each pool gets one child of the scene prefab plus four clones, each tagged with a
 * placement code from scapeConfig. The placement methods return a random gap, which initScape uses
 * to step the z position.
 */
using UnityEngine;
using System.Collections;

public class ScapeManager : MonoBehaviour
{
	void Awake()
	{
		init();
	}
	
	private void init()
	{
        // Scene 0 falls back to scene 5 with role 0.
        if(Config.SCENE_ID == 0)
        {
            Config.SCENE_ID = 5;
            Config.ROLE_ID = 0;
        }

        GameObject scapeObj = Instantiate(Resources.Load("Scape0" + Config.SCENE_ID + "@MB")) as GameObject;
            
        length = scapeObj.transform.childCount;

        // Entries for scenes 1 to 3 are empty and split into a single element, so every piece
        // there gets "f".
        string[] str = scapeConfig[Config.SCENE_ID - 1].Split(':');

        scapepool = new Queue[length];

		Scape tempObj = null;
		
		for(int i=0;i<length;i++)
		{
			scapepool[i] = new Queue();

			for (int k = 0; k < 5; k++)
			{
                if (k == 0)
                {
                    // Reparenting each first child to this object removes it from scapeObj. So
                    // GetChild(0) reaches a different child on every pass of i.
                    tempObj = scapeObj.transform.GetChild(0).gameObject.AddComponent<Scape>().GetComponent<Scape>();
                }else
                {
                    tempObj = (Scape)Instantiate(tempObj);
                }

                if (str.Length < 3)
                {
                    tempObj.posStatus = "f";
                }else
                {
                    tempObj.posStatus = str[i];
                }
				tempObj.name = i.ToString();

				tempObj.gameObject.active = false;
				tempObj.gameObject.transform.parent = this.transform;
				scapepool[i].Enqueue(tempObj);

                tempObj.scapeManager = this;
			}
		}
		
		initScape();
	}

    /// <summary>
    /// initground starts at 11. Each pass places a left and a right piece and subtracts two random
    /// gaps of 1 to 3, stopping once it reaches -1 or below. For example, gaps of 2 and 2.5 move it
    /// from 11 to 6.5.
    /// </summary>
    public void initScape()
    {
        while (initground > -1.0f)
        {
            initground = initground - SetLeftScapePosition(ground, initground);

            initground = initground - SetRightScapePosition(ground, initground);
        }
    }
	
	/// <summary>
	/// Picks a random pool. If that pool is empty, a gap is still returned and the spot is left
	/// bare. Pieces coded "r" go to a positive x offset and all others to a negative one. The
	/// return value is the z gap to the next piece.
	/// </summary>
	public float SetLeftScapePosition(GameObject parentObj , float position)
	{
		Lnum = Random.Range(0,length);

        if (scapepool[Lnum].Count < 1)
        {
            return Random.Range(1f, 3f);
        }

        LtempObj = (Scape)scapepool[Lnum].Dequeue();

        LtempObj.gameObject.SetActiveRecursively(true);
        LtempObj.gameObject.transform.parent = parentObj.transform;

        if (LtempObj.posStatus == "r")
        {
            LtempObj.gameObject.transform.position = new Vector3(parentObj.transform.position.x + Random.Range(1, 5), parentObj.transform.position.y + 0.02f, position);
        }else
        {
            LtempObj.gameObject.transform.position = new Vector3(parentObj.transform.position.x + Random.Range(-1, -5), parentObj.transform.position.y + 0.02f, position);
        }

		return Random.Range(1f,3f);
	}
	
	/// <summary>
	/// Mirrors the left placement: pieces coded "l" go to a negative x offset and all others to a
	/// positive one.
	/// </summary>
	public float SetRightScapePosition(GameObject parentObj , float position)
	{
		Rnum = Random.Range(0,length);

        if (scapepool[Rnum].Count < 1 )
		{
			return Random.Range(1f,3f);
		}
		
		RtempObj = (Scape)scapepool[Rnum].Dequeue();
		
		RtempObj.gameObject.SetActiveRecursively(true);
		RtempObj.gameObject.transform.parent = parentObj.transform;
		
		if(RtempObj.posStatus == "l")
		{
			RtempObj.gameObject.transform.position = new Vector3 (parentObj.transform.position.x + Random.Range(-1,-5),parentObj.transform.position.y + 0.02f ,position);
            
		}
		else
		{
			RtempObj.gameObject.transform.position = new Vector3 (parentObj.transform.position.x + Random.Range(1,5),parentObj.transform.position.y + 0.02f ,position);
        }
		
		return Random.Range(1f,3f);
	}
	
	public Queue[] scapepool;

    public GameObject ground;
	public int length;

	private Scape LtempObj;
	private Scape RtempObj;
	
	private int Lnum;
	private int Rnum;

    float initground = 11;

    /// <summary>
    /// Placement codes per scene, one for each child in order: "l", "r" or "f".
    /// </summary>
    string[] scapeConfig = new string[5] {string.Empty , string.Empty , string.Empty,
        "f:l:l:r:r:f:f:f:f" ,"f:f:l:l:r:r:r:l:r:f:f:f"};
}
