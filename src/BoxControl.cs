using System.Collections;
using UnityEngine;

/// <summary>
/// Pools the obstacles and pickups and, as the ground moves, spawns rows of them ahead of the player
/// from the codes Data gives. Every pooled object is named by its queue's index.
/// </summary>
public class BoxControl : MonoBehaviour
{
	// Obstacle prefabs in Data's order: Box1, Box2, Box3, Box4, Bomb, BoxMove, Ice, Tornado, Drum.
	public GameObject[] props;
	// Pickup prefabs: Money 10, 5 and 1, Radish, Hamburger, Bread, Milk, Chocolate, FrenchFries,
	// Broom, Skateboard, Motorcycie, Umbrella, MedicalBox.
	public GameObject[] foods;
	// Rows come at least data.space (3) apart and an object is in play from Config.ENTER_POSITION until
	// it leaves the camera's view near z -2.4: six rows at most, three objects a row.
	public int propAmount = 18;
	public int foodAmount = 18;
	public GameObject ground;

	public Queue[] proppool;
	public Queue[] foodpool;

	private Data data;
	private float lastRow;
	private int rows;
	private int counter;

	void Awake()
	{
		data = GetComponent<Data>();
		proppool = CreatePool(props, propAmount);
		foodpool = CreatePool(foods, foodAmount);
		lastRow = ground.transform.position.z;
	}

	private Queue[] CreatePool(GameObject[] prefabs, int amount)
	{
		Queue[] pool = new Queue[prefabs.Length];
		for (int i = 0; i < prefabs.Length; i++)
		{
			pool[i] = new Queue();
			for (int k = 0; k < amount; k++)
			{
				GameObject obj = Instantiate(prefabs[i]) as GameObject;
				obj.name = i.ToString();
				obj.transform.parent = transform;
				obj.SetActiveRecursively(false);
				pool[i].Enqueue(obj);
			}
		}
		return pool;
	}

	void Update()
	{
		if (lastRow - ground.transform.position.z < data.space)
		{
			return;
		}
		lastRow = ground.transform.position.z;
		SpawnRow(data.Exchange());

		// Every tenth row the run gets harder.
		if (++rows % 10 == 0)
		{
			data.RefreshDifficulty(++counter);
		}
	}

	/// <summary>
	/// Each code TN is an obstacle of type T in lane N (0 to 2, or BoxMove's fixed lanes 3 and 4, from
	/// which it sweeps the road), placed with SetPosition(N + 1); the lanes the row leaves free get pickups.
	/// </summary>
	private void SpawnRow(string[] codes)
	{
		bool[] taken = new bool[3];
		foreach (string code in codes)
		{
			if (code.Length < 2)
			{
				continue;
			}
			int type = code[0] - '0';
			int lane = code[1] - '0';
			if (type < 1 || type > proppool.Length || lane < 0 || lane > 4)
			{
				continue;
			}
			int first = lane > 2 ? 0 : lane;
			for (int i = first; i < first + data.dspace[type - 1] && i < 3; i++)
			{
				taken[i] = true;
			}
			GameObject obj = Take(proppool[type - 1]);
			if (obj != null)
			{
				obj.GetComponent<PropBase>().SetPosition(lane + 1);
			}
		}

		for (int i = 0; i < 3; i++)
		{
			if (taken[i])
			{
				continue;
			}
			GameObject food = Take(foodpool[PickFood()]);
			if (food != null)
			{
				food.transform.position = new Vector3(-0.3f + 0.3f * i, ground.transform.position.y + 0.05f, Config.ENTER_POSITION);
				food.GetComponent<PropBase>().SetPosition(i + 1);
			}
		}
	}

	/// <summary>Coins most often, now and then the role's food, a power-up or a medical box.</summary>
	private int PickFood()
	{
		float r = Random.value;
		if (r < 0.8f)
		{
			return Random.Range(0, 3);
		}
		if (r < 0.9f)
		{
			return 3;
		}
		if (r < 0.97f)
		{
			return Random.Range(4, 13);
		}
		return 13;
	}

	private GameObject Take(Queue queue)
	{
		if (queue.Count < 1)
		{
			return null;
		}
		GameObject obj = (GameObject)queue.Dequeue();
		obj.transform.parent = ground.transform;
		obj.SetActiveRecursively(true);
		return obj;
	}
}
