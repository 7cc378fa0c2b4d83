/*
 * Tracks one run's score, distance, food, coins, combo and countdown timer, and pushes each change
 * to the HUD. During play, addScore and addRMB feed the totals, and AwardTime and PunishTime move
 * the timer through ChangeTime, which ends the run at zero through hud.Dead. NewScore then hands
 * food and coins to Purchases and saves the best combo. It also reports achievements and
 * leaderboard scores through GenericGameCenterManager and inserts the distance into a local
 * top-nine table for the current game mode.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene统计系统
/// </summary>
public class Statistics : MonoBehaviour {
	public HUD hud;
    public SoundControl soundControl;
	private int m_score;
	public int m_distance;
	
	private int m_Food;
	private int m_rmb;
    private int MaxCombo;
	
	private List<GameCenterLeaderboard> leaderboards;
	private System.Action<List<GameCenterLeaderboard>> onCategoriesLoaded;
	private int rateCounter;

    int MULTIPLE = 50;

    void Awake() 
    {
		m_score = 0;
		m_distance = 0;
		
		m_Food = 0;
		m_rmb = 0;
		// leaderboards stays null until GameCenterManager raises categoriesLoaded; OnDestroy lets go of the handler.
		onCategoriesLoaded = (List<GameCenterLeaderboard> leaderboards) => { this.leaderboards = leaderboards; };
		GameCenterManager.categoriesLoaded += onCategoriesLoaded;

        //读取游戏中最大进击连击数
	    MaxCombo = Setting.GetMaxCombo();
    }

    void OnDestroy()
    {
        GameCenterManager.categoriesLoaded -= onCategoriesLoaded;
    }

    /// <summary>
	/// Adds the food.
	/// </summary>
	public void addFood()
	{
		//记录获取食物数量
		m_Food++;
			 
		//显示食物数值
		hud.RefreshFood(m_Food);
		
		hud.ShowCombo("+" + Config.FAVORITE_FOOD_NAME.ToUpper());
		
	}
	
	/// <summary>
	/// Adds the score.
	/// </summary>
	/// <param name="score">Score.</param>
	public void addScore(int score)
	{
		// While paused, neither score nor distance grows; both get the same amount, so distance is
		// the value shown on the HUD.
		if(Config.Pause) return;
		
		//得分
		m_score += score;
		
		//距离
		m_distance += score;
		
		rateCounter++;
		hud.RefreshScore(m_distance);
	}
	
	public void CollisionAddScore(int Score)
	{
		// Only shows the text; m_score and m_distance are unchanged.
		hud.ShowScore("+"+ Score.ToString());
	}

    /// <summary>
    /// Starts at -1 so the first coin of a streak makes combo 0, which gets no bonus and no combo
    /// display.
    /// </summary>
    int combo = -1;

    /// <summary>
    /// Adds the R.
    /// </summary>
    /// <param name="RMB">R.</param>
    public void addRMB(int RMB)
    {
        //记录连击次数
        combo++;
        //计算Combo得分
        if (combo > 0)
        {
            // Integer math with the product taken first: RMB 10 at combo 3 gives 10 + 30/10 = 13.
            RMB = RMB + combo * RMB / 10;

            if (combo % MULTIPLE == 0)
            {
                hud.ShowBigCombo("COMBO",combo.ToString());

                soundControl.Play("ACCombo");
                // Every 50th combo step adds a growing bonus: combo 50 gives 10000*(2-1) = 10000,
                // and combo 100 gives 10000*(4-1) = 30000.
                int comboStreakBonus = 10000 * ((combo / MULTIPLE * 2) - 1);
                m_score += comboStreakBonus;
                hud.ShowBigComboScore("+" + comboStreakBonus.ToString());
            }
            else
            {
                hud.ShowCombo("COMBO",combo.ToString());
            }
        }
       
        
		// The popup shows the boosted coin value, which is added to both coins and score.
		hud.ShowScore("+"+ RMB.ToString());
		//增加游戏内人民币数量
		m_rmb += RMB;
        //显示刷新
        hud.RefreshCoins(m_rmb);
		
		//得分
		m_score += RMB;
		//显示刷新
		hud.RefreshScore(m_distance);

        //记录最大连击数
        if (combo > MaxCombo)
        {
            MaxCombo = combo;
        }
    }

    /// <summary>
    /// RabbitCollisionWithWall
    /// </summary>
    public void InterruptCombo()
    {
        // Back to -1, so the next addRMB starts a fresh streak at combo 0.
        combo = -1;
    }

    /// <summary>
    /// Punishs the time.
    /// </summary>
    /// <param name="time">Time.</param>
    public void PunishTime(int time)
    {
         ChangeTime(-time);
        
        // Splits the raw value at hundreds: 250 shows as "-02:50", and ChangeTime receives -250.
        int mm = time / 100;
        int ss = time % 100;

        string timestr = string.Format("-{0:00}:{1:00}",mm,ss);
        hud.PunishTime(timestr);
    }
    
    /// <summary>
    /// Awards the time.
    /// </summary>
    /// <param name="addtime">Addtime.</param>
    public void AwardTime(int addtime)
    {
	    
        ChangeTime(addtime);
        
        int mm = addtime / 100;
        int ss = addtime % 100;

        string Addtimestr = string.Format("+{0:00}:{1:00}",mm,ss);
        hud.ShowTime(Addtimestr);
    }
    
    /// <summary>
    /// Composites the time.
    /// </summary>
    private void CompositeTime()
    {
	    // 6000 becomes 60 and 0, so it shows as "60:00".
	    int mm = _timer / 100;
        int ss = _timer % 100;

        string timestr = string.Format("{0:00}:{1:00}",mm,ss);
	    hud.RefreshTime(timestr);
    }
    
    //规定整数1代表0.01秒为一个单位
    private int _timer = 6000;
    /// <summary>
    /// Changes the time.
    /// </summary>
    /// <param name="time">Time.</param>
    public void ChangeTime(int time)
    {
	    // Negative values subtract; a result at or below zero is clamped to 0, and each such call
	    // invokes hud.Dead again.
	    _timer += time;
	    
	     if(_timer <= 0)
		  {
			  _timer = 0;
			   hud.RefreshTime("00:00");
		
			  //解释游戏，进入结束状态
			  hud.Dead();
		  
		  }else{
	 		CompositeTime();
		  }
    }
	/// <summary>
	/// Gets the score.
	/// </summary>
	/// <returns>The score.</returns>
	public int GetScore() {
		return m_score;
	}
	
    /// <summary>
    /// Gets the distance.
    /// </summary>
    /// <returns>The distance.</returns>
    public int GetDistance() {
		return m_distance;
	}
	
	/// <summary>
	/// News the score.
	/// </summary>
	public void NewScore()
	{
		// Runs first, so the session's food and coins are handed over before any reporting.
		SubmitScore();

		//重置最大连击数
        if (MaxCombo > Setting.GetMaxCombo())
        {
            // Only a higher combo overwrites the stored record.
            Setting.SetMaxCombo(MaxCombo);
        }

        #region
		
		//生成新成就系统上传成果
		//连击成就
        #region 连击成就
        if (MaxCombo >= 200)
        {
            //连击成果超过200，判断是否已完成成就
            if (PlayerPrefs.GetInt("ach_200_combo") <= 0)
            {
	            // The completion check reads the key without "_fr", while the free build reports
	            // the "_fr" id.
	            if(GlobalConfig.FreeVersionEnabled)
                GenericGameCenterManager.Instance().ReportAchievement("ach_200_combo_fr", 100f);
                else
                GenericGameCenterManager.Instance().ReportAchievement("ach_200_combo", 100f);
            }
        }
        // These are separate ifs, not else-if, so a best combo of 200 reports the 200, 100 and 50
        // achievements together.
        if (MaxCombo >= 100)
        {
            //连击成果超过100
            if (PlayerPrefs.GetInt("ach_100_combo") <= 0)
            {
	            if(GlobalConfig.FreeVersionEnabled)
                GenericGameCenterManager.Instance().ReportAchievement("ach_100_combo_fr", 100f);
                else
                GenericGameCenterManager.Instance().ReportAchievement("ach_100_combo", 100f);
            }
        }
        if (MaxCombo >= 50)
        {
            //连击成果超过50
            if (PlayerPrefs.GetInt("ach_50_combo") <= 0)
            {
	            if(GlobalConfig.FreeVersionEnabled)
                GenericGameCenterManager.Instance().ReportAchievement("ach_50_combo_fr", 100f);
                else
                GenericGameCenterManager.Instance().ReportAchievement("ach_50_combo", 100f);
            }
        }
        #endregion

        //跑步成就
        #region 跑步成就
        if (m_distance >= 200000)
        {
            //跑步距离超过200公里
            if (PlayerPrefs.GetInt("ach_200000_m") <= 0)
            {
	            if(GlobalConfig.FreeVersionEnabled)
	            GenericGameCenterManager.Instance().ReportAchievement("ach_200000_m_fr", 100f);
	            else
	             GenericGameCenterManager.Instance().ReportAchievement("ach_200000_m", 100f);
            }
           
        }else if (m_distance >= 100000)
        {
            //跑步距离超过100公里
            if (PlayerPrefs.GetInt("ach_100000_m") <= 0)
            {
	            if(GlobalConfig.FreeVersionEnabled)
                GenericGameCenterManager.Instance().ReportAchievement("ach_100000_m_fr", 100f);
                else
                GenericGameCenterManager.Instance().ReportAchievement("ach_100000_m", 100f);
            }
        }
        #endregion

        //上传连击排行榜
        if(GlobalConfig.FreeVersionEnabled)
        GenericGameCenterManager.Instance().PostScore("lb_combos_fr", MaxCombo);
        else
        GenericGameCenterManager.Instance().PostScore("lb_combos",MaxCombo);
        
        //游戏模式字段
        string gmmode;

        // Selects the key prefix for the local table: "NScore1".."NScore9" or
        // "TScore1".."TScore9".
        if (Config.GAME_MODEL == Config.NORMAL)
        {
	        gmmode = "NScore";
        }else{
	        gmmode = "TScore";
        }
        
        //上传跑步距离排行榜
        if (Config.GAME_MODEL == Config.NORMAL)
        {
	        if(GlobalConfig.FreeVersionEnabled)
	        GenericGameCenterManager.Instance().PostScore("lb_distance_fr", m_distance);
	        else
	        GenericGameCenterManager.Instance().PostScore("lb_distance", m_distance);

        }else{
	        if(GlobalConfig.FreeVersionEnabled)
	        GenericGameCenterManager.Instance().PostScore("lb_distance_timing_fr", m_distance);
	        else
	        GenericGameCenterManager.Instance().PostScore("lb_distance_timing",m_distance);
        }
        

		 //记录当前分数
			int tempI;
			int tempJ = m_distance;
			// Inserts the distance into a descending list, pushing lower entries down one slot and
			// dropping the last. Stored 500, 300, 100 with distance 400 becomes 500, 400, 300,
			// 100. Strict < leaves an equal entry in place.
			for(int i=1;i<10;i++)
			{
			  tempI = PlayerPrefs.GetInt(gmmode + i.ToString());
			  if(tempI<tempJ)
				{
					PlayerPrefs.SetInt(gmmode + i.ToString(),tempJ);
					tempJ=tempI;
				}
			}
		#endregion
		
	}
	
	/// <summary>
	/// Submits the score.
	/// </summary>
	void SubmitScore()
	{
	
		// A new Purchases receives the food eaten, credited to the current role id, and the coins
		// gathered this run.
		Purchases purchases = new Purchases();
		//得到吃到的食物
		purchases.AddFood(m_Food,Config.ROLE_ID);

		//得到本次游戏钱花
		purchases.AddRMB(m_rmb);

	}
}
