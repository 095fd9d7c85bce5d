// Stands in for 2D Toolkit's sprites, sprite collections, text meshes and buttons.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public string[] spriteNames = new string[0];
}

public class tk2dSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public int spriteId;
    public Color color = Color.white;

    // The index of the name in the collection; 0 when it has no such sprite, as the library does.
    public int GetSpriteIdByName(string name)
    {
        return Math.Max(0, Array.IndexOf(Collection.spriteNames, name));
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public string shownText = "";

    public void Commit() { shownText = text; }
}

public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName = "";
    public string buttonDownSprite = "button_down";
    public string buttonUpSprite = "button_up";
    public string buttonPressedSprite = "button_up";

    tk2dSprite sprite;
    /// <summary>
    /// No id is kept for buttonPressedSprite, so this button only swaps between the down and up
    /// sprites; 2D Toolkit's button also shows the pressed sprite briefly after a press.
    /// </summary>
    int buttonDownSpriteId, buttonUpSpriteId;
    bool pressed;

    void Start()
    {
        sprite = GetComponent<tk2dSprite>();
        UpdateSpriteIds();
    }

    public void UpdateSpriteIds()
    {
        buttonDownSpriteId = sprite.GetSpriteIdByName(buttonDownSprite);
        buttonUpSpriteId = sprite.GetSpriteIdByName(buttonUpSprite);
    }

    void Update()
    {
        bool touch = Input.touchCount > 0;
        Vector3 point = touch ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;
        if (!pressed && (touch ? Input.GetTouch(0).phase == TouchPhase.Began : Input.GetMouseButtonDown(0)) && over(point))
        {
            pressed = true;
            sprite.spriteId = buttonDownSpriteId;
        }
        else if (pressed && (touch ? Input.GetTouch(0).phase == TouchPhase.Ended : Input.GetMouseButtonUp(0)))
        {
            pressed = false;
            sprite.spriteId = buttonUpSpriteId;
            if (over(point)) targetObject.SendMessage(messageName);
        }
    }

    bool over(Vector3 point)
    {
        RaycastHit hit;
        return Physics.Raycast(Camera.main.ScreenPointToRay(point), out hit) && hit.collider == collider;
    }
}
