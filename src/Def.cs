/*
 * Holds constants for store ids and their link prefixes, language and category codes, PlayerPrefs
 * keys and character texture names. It also provides static helpers that read and write the saved
 * category, language and best score in PlayerPrefs.
 */
using UnityEngine;

public class Def{

	//상수모음

	const string className = "Def";
	
	//마켓 상수
	public const int APPSTORE 	        = 0;
	public const int GOOGLE_PLAY 	    = 1;
	public const int TSTORE 		    = 2;
	public const int NSTORE 		    = 3;
	public const int OLLEH 		        = 4;
	public const int SAMSUNG 		    = 5;
	public const int OZSTORE_ID 	    = 6;
	public const int OTHER 			    = 7;
	
	/// <summary>
	/// MARKET holds the same value as GOOGLE_PLAY.
	/// </summary>
	public const int MARKET 			    = 1;
	
	//플랫폼 마켓 이동 상수
	public const string APPSTORE_PATH	= "itms://itunes.com/app/";
	/// <summary>
	/// Each store prefix is followed by a product id. NSTORE and OLLEH also add their *_PATH1
	/// suffix after that id.
	/// </summary>
	public const string GOOGLE_PLAY_PATH= "market://details?id=";
	public const string TSTORE_PATH		= "http://m.tstore.co.kr/userpoc/mp.jsp?pid="; 
	public const string NSTORE_PATH	    = "appstore://?productNo=";  
	public const string NSTORE_PATH1 	= "&version=1&action=view"; 
	public const string OLLEH_PATH		= "cstore://detail?CONTENT_TYPE=APPLICATION&P_TYPE=c&N_ID=A001001&P_ID=";
	public const string OLLEH_PATH1	    = "&IS_ADULT=&CAT_TYPE=GAME&IS_UPDATE=0"; 
	public const string SAMSUNG_PATH	= "samsungapps://ProductDetail/";  
	public const string OZSTORE         = "ozstore://STORE/PID=";
	public const string OTHER_PATH		= "";
	
	
	//개발용 변수
	const bool DEVELOP				= true;

	/// <summary>
	/// Languages are 0 to 2, and LANG_NUM is their count.
	/// </summary>
	public const int LANG_KOREA 		= 0;
	public const int LANG_USA 		    = 1;
	public const int LANG_CHINA 	    = 2;
	public const int LANG_NUM 		    = 3;


    /// <summary>
    /// Order sets the colour cycle in TouchChangeAlnotia; the first entry is the default map.
    /// </summary>
    public static string[] ALNOTIA_MAP_LIST = new string[]{"body", "body01", "body02", "body03", "body04", "body05", "body06", "body07", "body08", "body09"};

    public const string ALNOTIA_SUNGLASS = "alnotiaSunglass";
    public const int ALNOTIA_SUNGLASS_VISIBLE = 1;
    public const int ALNOTIA_SUNGLASS_INVISIBLE = 0;
    public const string TOMMY_MAP = "tommymapname";
    public const string TOMMY_MAP_1 = "TBody01";
    public const string TOMMY_MAP_2 = "TBody02";
    public const string TOMMY_MAP_3 = "TBody03";
    public const string SUNNY_MAP = "sunnymapname";
    public const string SUNNY_MAP_1 = "SBody01";
    public const string SUNNY_MAP_2 = "SBody02";
    public const string SUNNY_MAP_3 = "SBody03";
    /// <summary>
    /// TouchChangeAlnotia stores the chosen body texture name under this PlayerPrefs key.
    /// </summary>
    public const string ALNOTIA_MAP = "alnotiaColor";
    public const string BEST_SCORE      = "bestscore";
	/// <summary>
	/// Categories are 0 to 5, and CATEGORY_NUM is their count, 6.
	/// </summary>
	public const int CATEGORY_FRUIT 	= 0;
	public const int CATEGORY_VEGETABLE = 1;
	public const int CATEGORY_COLOR 	= 2;
	public const int CATEGORY_SHAPE 	= 3;
	public const int CATEGORY_NUMBERS 	= 4;
    public const int CATEGORY_ALPHABET  = 5;
	public const int CATEGORY_NUM 		= 6;

    /// <summary>
    /// This array is indexed by category id, so CATEGORY_COLOR (2) maps to "blue". Its six entries
    /// match ids 0 to 5.
    /// </summary>
    public static string[] CATEGORY_SPRITE_NAME = new string[] { "apple", "corn", "blue", "star", "7","a"};

    public static int getCategory()
    {
        // When nothing has been saved under "category", the result is CATEGORY_FRUIT (0).
        int result = PlayerPrefs.GetInt("category", CATEGORY_FRUIT);

        Util.print(className, "getCategory" + result);
        return result;

    }
    public static void setCategory(int categoryID)
    {

        Util.print(className, "setCategory"+categoryID);
        // Any int is stored as given; nothing compares it with CATEGORY_NUM.
        PlayerPrefs.SetInt("category", categoryID);


    }
    public static void setLanguage(int languageID)
    {
        Util.print(className, "setLanguage"+languageID);
        // Any int is stored as given; nothing compares it with LANG_NUM.
        PlayerPrefs.SetInt("lenguage", languageID);
    }

	/// <summary>
	/// Gives LANG_KOREA when nothing was saved; reads the key spelled "lenguage", which setLanguage
	/// saves.
	/// </summary>
	public static int getLanguage(){
		int result = LANG_KOREA;
		if (PlayerPrefs.HasKey("lenguage")) {
			result = PlayerPrefs.GetInt("lenguage");
			Util.print(className, "getLanguage"+result);
		}
		
		
		return result;
	}
	public static int getBestScore(){
		// When no best score has been saved, the result is 0.
		return PlayerPrefs.GetInt(BEST_SCORE, 0);
	}
	public static void setBestScore(int score){
		// The saved value is overwritten unconditionally, so callers must compare against
		// getBestScore first.
		PlayerPrefs.SetInt(BEST_SCORE, score);
	}
}
