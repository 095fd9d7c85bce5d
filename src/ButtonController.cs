/*
 * Lays out the title screen's buttons and keeps the remove-ad button's artwork matched to the
 * chosen language. On Start it places the buttons through setUIButton and then runs checkLanguage.
 * Each language button handler stores its choice in Def and then reruns checkLanguage, so the
 * sprite swap reads the language just saved. Button positions come from inspector offsets and from
 * screen fractions converted through the orthographic camera.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour {
    public Camera othoCam;
    public GameObject buttonKorea, buttonChina, buttonEnglish;
    public float nationAndroidX, nationAndroidY;
    public float nationIosX, nationIosY;
    
    public GameObject buttonFacebook;
    public float facebookAndroidX, facebookAndroidY;
    public float facebookIosX, facebookIosY;

    public GameObject buttonTwitter;
    public float twitterAndroidX, twitterAndroidY;
    public float twitterIosX, twitterIosY;
    
    /** remove ad restore */
    public GameObject removeAdButton;
    public GameObject restoreButton;
    
    /** zalranex button */
    public GameObject alnotia1Button;
    public GameObject alnotia2Button;
    public GameObject alnotia3Button;
    
    /** exit, start button */
    public GameObject startButton;
    public GameObject exitButton;
    
    void Start () {
        setUIButton();
        
        /** 언어 설정 */
        checkLanguage();
    }
    
    /** UI 배치 */
    public void setUIButton() {
        /** remove ad restore */
        removeAdButton.SetActiveRecursively(false);
        restoreButton.SetActiveRecursively(false);
        
        /** language */
        buttonKorea.transform.position   += new Vector3(nationAndroidX, nationAndroidY, 0.0f);
        buttonChina.transform.position   += new Vector3(nationAndroidX, nationAndroidY, 0.0f);
        buttonEnglish.transform.position += new Vector3(nationAndroidX, nationAndroidY, 0.0f);
        
        /** exit, start button */

        Vector3 exitPosit = othoCam.ScreenToWorldPoint(new Vector3(Screen.width * 0.07f,      Screen.height * 0.13f, 0));
        Vector3 startPosit = othoCam.ScreenToWorldPoint(new Vector3(Screen.width - Screen.width * 0.07f, Screen.height * 0.13f, 0));
        // Only x and y of the converted point are kept; z is fixed at -5 for both buttons.
        exitButton.transform.position  = new Vector3(exitPosit.x,      exitPosit.y,  -5); // exit
        startButton.transform.position = new Vector3(startPosit.x, startPosit.y, -5); // start
    }

    /** update ui android */
    public void setAndroidUI() {
    }
    
    /** 언어 버튼 */
    public void setLanguageKorea() {
        Def.setLanguage(Def.LANG_KOREA);
        checkLanguage();
    }
    public void setLanguageEnglish() {
        Def.setLanguage(Def.LANG_USA);
        checkLanguage();
    }
    public void setLanguageChina() {
        Def.setLanguage(Def.LANG_CHINA);
        checkLanguage();
    }
    
    /** 언어 체크 */
    public void checkLanguage() {
        // Nothing changes unless the remove-ad button exists and its renderer is enabled.
        if(removeAdButton != null && removeAdButton.renderer.enabled) {
            int lang           = Def.getLanguage();
            tk2dButton button  = removeAdButton.GetComponent<tk2dButton>();
            tk2dSprite sprite  = removeAdButton.GetComponent<tk2dSprite>();
            // Korean names are the default, so a language code outside the three cases keeps the
            // Korean artwork.
            string upButName   = "removead_kr";
            string downButName = "removead_down_kr";
		    
            switch(lang) {
                case Def.LANG_KOREA :
                    upButName         = "removead_kr";
                    downButName       = "removead_down_kr";
                    break;
                case Def.LANG_USA :
                    upButName         = "removead_us";
                    downButName       = "removead_down_us";
                    break;
                case Def.LANG_CHINA :
                    upButName         = "removead_ch";
                    downButName       = "removead_down_ch";
                    break;
            }
            
            if(button != null) {
                button.buttonDownSprite    = downButName;
                button.buttonUpSprite      = upButName;
                // The pressed state reuses the up sprite, so only the down state shows a different
                // image.
                button.buttonPressedSprite = upButName;
            }
            if(sprite != null) {
                // Sets the displayed sprite to the up image by looking its id up by name in the
                // sprite's collection.
                sprite.spriteId = sprite.GetSpriteIdByName(upButName);     
            }
        }
    }
}
