/*
 * Start reads the saved body name and points the tk2d button sprites and the tk2dSprite at it.
 * changeAlnotiaMap advances to the next name, loads its texture from Resources into bodyMat and
 * saves the choice. It then updates the button, including refreshing its sprite ids.
 */
using UnityEngine;

/// <summary>
/// Cycles the character body texture through Def.ALNOTIA_MAP_LIST and keeps the choice in PlayerPrefs.
/// </summary>
public class TouchChangeAlnotia : MonoBehaviour {

    const string className = "TouchChangeAlnotia";

    public Material bodyMat;
    string mapName;
    public string PATH = "pilomap/";

    tk2dSprite spriteAlnotia;
	// Use this for initialization
	void Start () {
        // When no name has been saved, the first list entry is used.
        mapName = PlayerPrefs.GetString(Def.ALNOTIA_MAP, Def.ALNOTIA_MAP_LIST[0]);
        Util.print(className, "mapName::"+mapName);

        spriteAlnotia = this.gameObject.GetComponent<tk2dSprite>();


        setAlnotiaMapButton(mapName);
	}
	
    public void changeAlnotiaMap(){

        mapName = PlayerPrefs.GetString(Def.ALNOTIA_MAP, Def.ALNOTIA_MAP_LIST[0]);
        // A saved name that is not in the list leaves index at 0, so the next choice is index 1.
        int index=0;
        for (int i = 0; i < Def.ALNOTIA_MAP_LIST.Length; i++) {
            if (mapName.Equals(Def.ALNOTIA_MAP_LIST[i])){
                index = i;
                break;
            }
        }
        // The index wraps at the end: "body09" (9) becomes (9+1) % 10 = 0, which is "body".
        index = (index+1) % Def.ALNOTIA_MAP_LIST.Length;
        mapName = Def.ALNOTIA_MAP_LIST[index];
        // Needs a texture at Resources/pilomap/<name>; a missing one leaves texture null.
        Texture2D texture = Resources.Load(PATH + mapName) as Texture2D;
        bodyMat.SetTexture("_MainTex", texture);
        // This stores the loaded texture's name, which matches the list entry when the asset is
        // named after it.
        PlayerPrefs.SetString(Def.ALNOTIA_MAP, texture.name);

        setAlnotiaMapButtonRun(mapName);
    }

    /// <summary>
    /// This runs from Start and, unlike setAlnotiaMapButtonRun, does not call UpdateSpriteIds.
    /// </summary>
    public void setAlnotiaMapButton(string name){
        tk2dButton btn = this.GetComponent<tk2dButton>();
        if (btn != null) { 
            btn.buttonDownSprite = name;
            btn.buttonUpSprite = name;
            btn.buttonPressedSprite = name;

        }

        if (spriteAlnotia != null){
            // The id is looked up by name in the sprite's collection, so that collection needs
            // sprites named after every list entry.
            spriteAlnotia.spriteId = spriteAlnotia.GetSpriteIdByName(name);
    
        }



    }

    public void setAlnotiaMapButtonRun(string name)
    {
        tk2dButton btn = this.GetComponent<tk2dButton>();
        if (btn != null)
        {
            btn.buttonDownSprite = name;
            btn.buttonUpSprite = name;
            btn.buttonPressedSprite = name;
            // Sprite ids are refreshed here so the renamed sprites take effect while the scene is
            // running.
            btn.UpdateSpriteIds();
        }

        if (spriteAlnotia != null)
        {
        
            spriteAlnotia.spriteId = spriteAlnotia.GetSpriteIdByName(name);

        }
    }
}
