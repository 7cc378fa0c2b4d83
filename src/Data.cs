/*
 * Generates the obstacle rows of a run as strings, together with the gap before each row.
 * RefreshData builds a block, either random from CreateCode or a fixed Config.DATA pattern, and
 * fills SpaceList with one gap per row. Exchange then hands out rows one at a time, with their gap
 * in space, and rebuilds the block when it runs out.
 */
using System.Collections.Generic;
using UnityEngine;

public class Data : MonoBehaviour
{
	public Statistics statistics;
	
	public float space = 3.0f;
	
	private List<float> SpaceList = new List<float>();
	
	public int[] dspace = new int[]
	{
		1, 2, 3, 1, 1, 3, 3, 3, 3
	};
	
	private int[] uspace = new int[]
	{
		0, 0, 0, 1, 0, 0, 0, 0, 0
	};
	
	/// <summary>
	/// A lane stays empty when Random.value &lt;= Hitrate; RefreshDifficulty lowers it by 0.01 per
	/// call until it reaches about 0.4.
	/// </summary>
	private float Hitrate = 0.8f; //空白的概率80%
	
	private int boxleft = 12; //最多12次连续出现食物
	
	private int boxright = 8;  //最少8次连续出现食物
	
	private int boxamount = 1; 	  //最多出现种类的食物

	private int propNum = 8; //道具种类的数量

	private string[] curInfo; //色块字符数组

	private float arrSeed;  //第一串道具的数字型的串ID

	private string code; //带有道具标志的 色块出现的形式
	
	private float spaceLeft = 12.0f;
	
	private float spaceRight = 16.0f;
	
	private float spaceDistance = 30000.0f;
	
	private int curLenght; //当前 道具字符数组的长度，出现色块的概率为4中情况

	private int mark; 	   // 循环记录当前色块出现的形式的数目

	private int lowLine; 
	
	private int midLine;
	
	private int higLine;
	
	private int finLine;

	private int dtotalSpace;
	
	private int utotalSpace;
	
	private int haveSpace;	//是否有空格
	
	private int boxnum;  

	private int randomLength; //当前后边需要随机数的个数
	
	private bool bBox3;

	private void Awake()
	{
		if (Config.GAME_MODEL == Config.NORMAL)
		{
			propNum = 9;
		}
		else
		{
			propNum = 8;
		}

		Init();
	}

	private void Init()
	{
		RefreshData();
		space = 3.0f;
	}

	public string[] Exchange()
	{
		space = SpaceList[mark - 1];
		
		// With curLenght 5, calls return rows 2 to 5 using gaps 0 to 3. The fifth call takes the
		// random gap at index 4, rebuilds and returns row 1 of the new block.
		if (mark++ > curLenght - 1)
		{
			RefreshData();
			return curInfo[mark].Split('#');
		}

		return curInfo[mark].Split('#');
	}

	public void RefreshDifficulty(int Counter)
	{
		if (Hitrate > 0.4f)
		{
			Hitrate -= 0.01f;
		}

		if (boxleft < 20)
		{
			boxleft = Counter / 3 + 12;

			if (boxleft > 16 && boxright < 15)
			{
				boxright = Counter / 3 + 8;
			}
		}

		if (boxamount < propNum)
		{
			boxamount = Counter / 2 + 1;
		}
	}

	private void RefreshData()
	{
		SpaceList.Clear();
		curInfo = FilterNum().Split(',');
		curLenght = curInfo.Length - 1;
		
		string[] firstInfo = curInfo[0].Split('#');
		
		int arrKey = int.Parse(firstInfo[0]);
		
		// A header below 10 gives every row the same gap; otherwise the following '#' fields give
		// per-row gaps in hundredths.
		if (arrKey < 10)
		{
			arrSeed = arrKey;
			
			for (int i = 1; i < curLenght; i++)
			{
				SpaceList.Add(arrSeed);
			}

			SpaceList.Add(Random.Range(spaceLeft, spaceRight));
		}
		else
		{
			arrSeed = 100.0f;
			
			for (int j = 1; j < curLenght; j++)
			{
				SpaceList.Add(int.Parse(firstInfo[j]) / arrSeed);
			}

			SpaceList.Add(Random.Range(spaceLeft, spaceRight));
		}

		mark = 1;
	}

	private string FilterNum()
	{
		// Each time distance passes the threshold, which starts at 30000 and grows by 50000, both
		// random gap bounds shrink by 2: 12–16, then 10–14, until the left bound stops at 3.
		if (statistics.m_distance > spaceDistance && spaceDistance < 350000.0f)
		{
			spaceDistance += 50000.0f;
			
			if (spaceLeft > 3.0f)
			{
				spaceLeft -= 2.0f;
				
				if (spaceLeft < 3.0f)
				{
					spaceLeft = 3.0f;
				}
			}
			
			if (spaceRight > 4.0f)
			{
				spaceRight -= 2.0f;
			}
		}

		if (statistics.m_distance > 50000)
		{
			if (Random.value > 0.96f)
			{
				return Config.DATA[Random.Range(0, Config.DATA.Length)];
			}
			else
			{
				return CreateCode();
			}
		}
		else
		{
			return CreateCode();
		}
	}

	private string CreateCode()
	{
		code = "3#0,";

		randomLength = Random.Range(boxright, boxleft);

		for (int i = 0; i < randomLength; i++)
		{
			dtotalSpace = utotalSpace = haveSpace = 0;
			
			for (int j = 0; j < 3; j++)
			{
				if (Random.value > Hitrate)
				{
					boxnum = Random.Range(1, boxamount + 1);

					// Two box-3 picks in a row are not allowed: the second becomes 1 or 2.
					if (boxnum == 3)
					{
						if (bBox3)
						{
							boxnum = Random.Range(1, 3);
							bBox3 = false;
						}
						else
						{
							bBox3 = true;
						}
					}

					dtotalSpace += dspace[boxnum - 1];
					utotalSpace += uspace[boxnum - 1];

					if (dtotalSpace > 3 || utotalSpace > 2)
					{
						break;
					}

					haveSpace++;

					code = code + boxnum.ToString() + j.ToString();
					code += "#";

					// Wide boxes skip the lanes they cover: a 2 in lane 0 adds 2 to dtotalSpace
					// and writes 20, so the next lane checked is 2.
					if (dspace[boxnum - 1] > 1)
					{
						j += dspace[boxnum - 1] - 1;
					}
				}
				else
				{
					dtotalSpace++;
				}
			}

			code = code.TrimEnd('#');
			
			if (haveSpace > 0)
			{
				code += ",";
			}
		}

		code = code.TrimEnd(',');
		
		// With no boxes at all the code is just 3#0, so a default row is added to keep at least
		// one row.
		if (code.Length < 4)
		{
			code += ",11";
		}

		return code;
	}
}
