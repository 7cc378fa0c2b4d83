using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// important setting file..
/// </summary>
public class Setting
{
	static Dictionary<string, int> BeveragePrice;
	static Dictionary<string,int> bottlePrice;
	/// <summary>
	/// Init this instance.
	/// </summary>
	public static void Init(){
		
		//读取游戏数据
		
		//判断游戏是否是第一次读取
		if(FirstLoad()){
			
			//初始化基础数据
			
			PlayerPrefs.SetString("RoleName", "rabbit");
			// First-run defaults: scene 1 is selected and unlocked, and rabbit (role 0) wearing
			// outfit 0 is active. The ccount keys are read back by GetClothesCount as name +
			// "ccount".
			PlayerPrefs.SetInt("SceneID",1);
			SetMapEnabled(1);
			PlayerPrefs.SetInt("rabbitccount", 10);
			PlayerPrefs.SetInt("monkeyccount", 10);
			PlayerPrefs.SetInt("pandaccount", 6);
			
			SetRole(0,"rabbit");
			SetBodyUsered(0);
			PlayerPrefs.SetString("version","0.0.0");
		}
		Config.bAudio = PlayerPrefs.GetInt("bAudio");
		Config.bMusic = PlayerPrefs.GetInt("bMusic");
		
		Config.SCENE_ID = PlayerPrefs.GetInt("SceneID");
		Config.ROLE_ID = PlayerPrefs.GetInt("RoleID");
		Config.ROLE_NAME = PlayerPrefs.GetString("RoleName");
		Config.RMB = PlayerPrefs.GetInt("RMB");
		// GAME_MODEL is loaded straight from the stored 0/1 written by SetModel, so Config.NORMAL
		// must equal 0 and Config.TIMING must equal 1 for the mode to survive a restart.
		Config.GAME_MODEL = PlayerPrefs.GetInt("gmmode");
		
		// Any role name other than these three leaves FAVORITE_FOOD_NAME at its previous value.
		// Statistics.addFood upper-cases it, so it must already hold a string.
		switch(Config.ROLE_NAME)
		{
			case "rabbit":{Config.FAVORITE_FOOD_NAME = "Carrots";break;}
			case "monkey":{Config.FAVORITE_FOOD_NAME = "Peaches";break;}
			case "panda":{Config.FAVORITE_FOOD_NAME = "Bamboos";break;}
		}
		
		if(PlayerPrefs.GetInt("promo")>0)
		{
			GlobalConfig.AdEnabled = true;
		}
		
		//default promo is true
		GlobalConfig.AdEnabled = true;
		
		//初始化游戏数据结束
		GameObject.Find("Loading").GetComponent<Loading>().LoadMenu();
	}
	
	/// <summary>
	/// Checks if is first load..
	/// </summary>
	/// <returns><c>true</c>, if first load was ised, <c>false</c> otherwise.</returns>
	public static bool FirstLoad(){
		
		// RoleName is written on first run and by SetRole, so a missing value marks a fresh
		// install. Init relies on this to seed defaults exactly once.
		if(PlayerPrefs.GetString("RoleName") == string.Empty)
			return true;
		else
			return false;
	}
    
    /// <summary>
    ///  Sets the model.
    /// </summary>
    public static void SetModel()
    {
	    
	    if(Config.GAME_MODEL == Config.NORMAL)
	    {
		    Config.GAME_MODEL = Config.TIMING;
		    // The stored value is 1 for timing and 0 for normal, matching what Init reads back
		    // into GAME_MODEL.
		    PlayerPrefs.SetInt("gmmode",1);
	    }else{
		    Config.GAME_MODEL = Config.NORMAL;
		    PlayerPrefs.SetInt("gmmode",0);
	    }
    }
    
    /// <summary>
    /// Sets the audio.
    /// </summary>
    public static void  SetAudio(){
		if(Config.bAudio == Config.CLOSE){
			SetAudio(Config.OPEN);
		}else{
			SetAudio(Config.CLOSE);
		}
	}
	
	/// <summary>
	/// Sets the music.
	/// </summary>
	public static void  SetMusic(){
		if(Config.bMusic == Config.CLOSE){
			SetMusic(Config.OPEN);
		}else{
			SetMusic(Config.CLOSE);
		}
	}
	/// <summary>
	/// Gets the maximum score.
	/// </summary>
	/// <returns>The maximum score.</returns>
	/// <param name="n_t_score">N_T_score.</param>
	public static int GetMaxScore(string n_t_score){
		return PlayerPrefs.GetInt(n_t_score);
	}
    
    /// <summary>
    /// Gets the food.
    /// </summary>
    /// <param name="roleID">Role I.</param>
    public static int GetFood(int roleID)
    {
        // Uses the same "Food" + id key as GetFoodByID, so the role ID doubles as the food slot.
        return  PlayerPrefs.GetInt("Food"  +roleID.ToString());
    }

    /// <summary>
    /// 获取装扮状态（0禁用，1可用，2使用）
    /// </summary>
    /// <param name="bodyID">Body I.</param>
    public static int GetBodyStatus(int bodyID)
    {
	    // Keys that were never written read as 0, so untouched outfits report status 0.
	    return PlayerPrefs.GetInt("bodyBox" + bodyID);
    }

    /// <summary>
    /// 启用装扮
    /// </summary>
    /// <param name="bodyID">Body I.</param>
    public static void SetBodyEnabled( int bodyID)
    {
        PlayerPrefs.SetInt("bodyBox" + bodyID, 1);
    }

    /// <summary>
    /// 使用装扮
    /// </summary>
    /// <param name="bodyID">Body I.</param>
    public static void SetBodyUsered(int bodyID)
    {
        PlayerPrefs.SetInt("bodyBox" + bodyID,2 );
    }
	
	/// <summary>
	/// Gets the money.
	/// </summary>
	/// <returns>The money.</returns>
	public static int GetMoney(){
		return PlayerPrefs.GetInt("RMB");
	}
    
    /// <summary>
    /// Gets the clothes data
    /// </summary>
    /// <returns>The clothes count.</returns>
    /// <param name="name">Name.</param>
    public static int GetClothesCount(string name)
    {
        // Pairs with the name + "ccount" keys seeded in Init, e.g. "rabbitccount".
        return PlayerPrefs.GetInt(name + "ccount");
    }

    /// <summary>
    /// 获取衣服状态（0禁用，1可用，2在使用）
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="number">Number.</param>
    public static int GetClothesStatus(string name,int number)
    {
        // Key is role name + "C" + number, e.g. "rabbitC3". An unset key reads as 0.
        return PlayerPrefs.GetInt(name + "C" + number);
    }

    /// <summary>
    /// 启用特定角色特定编号的衣服
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="number">Number.</param>
    public static void SetEnabledClothes(string name, int number)
    {
        PlayerPrefs.SetInt(name + "C" + number, 1);
    }

    /// <summary>
    /// 使用特定角色特定编号的衣服
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="number">Number.</param>
    public static void SetBeUseredClothes(string name, int number)
    {
        PlayerPrefs.SetInt(name + "C" + number, 2);
    }

    /// <summary>
    /// 未使用状态：类似于取消使用
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="number">Number.</param>
    public static void SetBeFreeClothes(string name, int number)
    {
        // Writes the same 1 as SetEnabledClothes, returning a worn item to the owned-but-not-worn
        // state.
        PlayerPrefs.SetInt(name + "C" + number, 1);
    }
    
    /// <summary>
    /// Gets the maximum combo.
    /// </summary>
    /// <returns>The maximum combo.</returns>
    public static int GetMaxCombo()
    {
        return PlayerPrefs.GetInt("PMaxCombo");
    }
    
    /// <summary>
    /// Sets the max combo.
    /// </summary>
    /// <param name="maxcombo">Maxcombo.</param>
    public static void SetMaxCombo(int maxcombo)
    {
        PlayerPrefs.SetInt("PMaxCombo",maxcombo);
    }
	/// <summary>
	/// Sets the scene.
	/// </summary>
	/// <param name="sceneID">Scene I.</param>
	public static void SetScene(int sceneID){
		Config.SCENE_ID = sceneID;
		// Updates the in-memory value and the saved one together so they cannot drift apart.
		PlayerPrefs.SetInt("SceneID",sceneID);
	}
	/// <summary>
	/// Sets the role.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="name">Name.</param>
	public static void SetRole(int id,string name){
		
		Config.ROLE_ID = id;
		Config.ROLE_NAME = name;
		
		// Saves both the ID and the name, because Init restores them from separate keys.
		PlayerPrefs.SetInt("RoleID",id);
		PlayerPrefs.SetString("RoleName",name);
		
		switch(name)
		{
			case "rabbit":{Config.FAVORITE_FOOD_NAME = "Carrots";break;}
			case "monkey":{Config.FAVORITE_FOOD_NAME = "Peaches";break;}
			case "panda":{Config.FAVORITE_FOOD_NAME = "Bamboos";break;}
		}
		
		
	}
	
	/// <summary>
	/// Sets the audio.
	/// </summary>
	/// <param name="status">Status.</param>
	public static void SetAudio(int status){
		
		Config.bAudio = status;
		PlayerPrefs.SetInt("bAudio",status);
	}
    
    /// <summary>
    /// Sets the music.
    /// </summary>
    /// <param name="status">Status.</param>
    public static void SetMusic(int status)
    {

        Config.bMusic  = status;
        PlayerPrefs.SetInt("bMusic",status);
    }
    
    /// <summary>
    /// Gets the food by I.
    /// </summary>
    /// <returns>The food by I.</returns>
    /// <param name="foodID">Food I.</param>
    public static int GetFoodByID( int foodID)
    {
	    
        return PlayerPrefs.GetInt("Food" + foodID.ToString());
    }
    
    /// <summary>
    /// Gets the score by name.
    /// </summary>
    /// <returns>The score by name.</returns>
    public static int GetScoreByName(string name)
    {
        return PlayerPrefs.GetInt(name);
    }
    
    /// <summary>
    /// Sets the map enabled.
    /// </summary>
    /// <param name="mapID">Map I.</param>
    public static void SetMapEnabled(int mapID){
		
		PlayerPrefs.SetInt("map" + mapID,1);
	}
	
	/// <summary>
	/// Gets the map status.
	/// </summary>
	/// <returns>The map status.</returns>
	/// <param name="mapID">Map I.</param>
	public static int GetMapStatus(int mapID){
		
		// Unset maps read as 0. Only SetMapEnabled writes 1, and Init calls it for map 1 on first
		// run.
		return PlayerPrefs.GetInt("map" + mapID);
	}
	
	/// <summary>
	/// Verifies the money.
	/// </summary>
	/// <returns><c>true</c>, if money was veryfied, <c>false</c> otherwise.</returns>
	/// <param name="money">Money.</param>
	public static bool VerifyMoney(int money)
	{
		// An exact balance passes, e.g. 100 held against a cost of 100 returns true.
		if(GetMoney() < money)
		{
			return false;
		}else{
			return true;
		}
	}
            
    /// <summary>
    /// Veryfys the food.
    /// </summary>
    /// <returns><c>true</c>, if food was veryfyed, <c>false</c> otherwise.</returns>
    /// <param name="amount">Amount.</param>
    public static bool VerifyFood(int amount)
    {
        // Checks the food stored for the current role only, using Config.ROLE_ID.
        if (GetFood(Config.ROLE_ID) < amount)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Would the available.
    /// </summary>
    public static void SetP2PAvailable()
    {
        Config.bBluetooth = true;
    }

    /// <summary>
    ///  Wouldn't the available.
    /// </summary>
    public static void SetP2PUnAvailable()
    {
        Config.bBluetooth = false;
    }
}
