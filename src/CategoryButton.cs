/*
 * A slowly spinning category button that, when clicked, stores its category in Def, bursts a
 * particle effect if the choice changed, and refreshes the StartCategory display.
 */
using UnityEngine;

public class CategoryButton : MonoBehaviour {
    /** CATEGORY ID */
    public int categoryID;
    
    /** particle */
    public GameObject particle;
    
    /** 회전값 */
    int rotateValue;

    void Start() {
        // Each button spins at its own whole-number speed of 20 to 89 degrees per second.
        rotateValue = Random.Range(20, 90);
    }

    void Update() {
        transform.Rotate(0, 0, rotateValue * Time.deltaTime);
    }
    
    /** button click event */
    public void setCategory() {
        if(Def.getCategory() != categoryID) {
            createParticle();
        }
        Def.setCategory(categoryID);
        
        /** refresh startCategory */
        GameObject startCategory = GameObject.Find("startCategory");
        if(startCategory != null) {
            StartCategory startObj = startCategory.GetComponent<StartCategory>();
            if(startObj != null) {
                startObj.checkCategory();
            }
        }
    }
    
    /** create particle system */
	public void createParticle() {		
		    // The clone is placed at the prefab's own position and removed after one second.
		    Object.Destroy(Object.Instantiate(particle, particle.transform.position, particle.transform.rotation), 1.0f);
	}
}
