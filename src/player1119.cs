/*
 * Handles a spawned runner. Its state comes from its children's names: 0 for none, 1 for
 * "appleEat(Clone)", 2 for "Dung(Clone)". When "CH" enters its trigger, state 0 copies its fruit
 * into the next score slot, 1 removes the last scored fruit and 2 clears them all. Reaching 10
 * loads scene "1120" and sets the shared count to 100. While the count is under 10, any trigger
 * entry destroys the runner.
 */
using UnityEngine;

public class player1119 : MonoBehaviour {

    public int state;
    public GameObject pa;
    public GameObject pa2;

	void Start () {
        foreach (Transform child in transform)
        {
            // Controller1119 parents the fruit in the same step as the Instantiate call, so the
            // child already exists when Start runs. When both names are present, the later check
            // wins and state is 2.
            if(child.name=="appleEat(Clone)"){
                state = 1;
            }
            if(child.name=="Dung(Clone)"){
                state = 2;
            }
        }
	}

    void OnTriggerEnter(Collider other)
    {

        // Once the count is 10 or more, including the 100 set below, every trigger is ignored
        // until Controller1119.Start resets the count.
        if (Controller1119.currentScorePosition < 10 )
        {

           

            if (other.gameObject.name == "CH")
            {

                // The controller is found through a scene object named "Controller1119".
                Controller1119 controller = GameObject.Find("Controller1119").GetComponent<Controller1119>();

                if (state == 0)
                {


                    foreach (Transform child in transform)
                    {
                        // Each child is copied to the current slot, so with several children only
                        // the last copy is kept in scoreFruits.
                        GameObject fruitCopy = Instantiate(child.gameObject, controller.scorePoints[Controller1119.currentScorePosition].transform.position, Quaternion.identity) as GameObject;

                        // Copies must carry LookAtCam, because it is disabled here without a
                        // check.
                        fruitCopy.GetComponent<LookAtCam>().enabled = false;

                        fruitCopy.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

                        controller.scoreFruits[Controller1119.currentScorePosition] = fruitCopy;
                    }


                    GameObject.Find("fruitsSound").audio.Play();
                    Instantiate(pa, transform.position, Quaternion.identity);
                    Controller1119.currentScorePosition++;
                }
                else if (state == 1)
                {

                    if (Controller1119.currentScorePosition > 0)
                    {
                        // The count is lowered first, so the slot just vacated is destroyed: a
                        // count of 3 becomes 2 and scoreFruits[2] is destroyed.
                        Controller1119.currentScorePosition--;

                        Destroy(controller.scoreFruits[Controller1119.currentScorePosition].gameObject);
                    }

                    GameObject.Find("dungSound").audio.Play();
                    Instantiate(pa2, transform.position, Quaternion.identity);
                }
                else if (state==2){
                    // This destroys slots 0 through count-1 before the count is reset to 0.
                    for(int i=0;i<Controller1119.currentScorePosition;i++){

                        Destroy(controller.scoreFruits[i].gameObject);
                    }

                    
                    GameObject.Find("dungSound").audio.Play();
                    Instantiate(pa2, transform.position, Quaternion.identity);
                    Controller1119.currentScorePosition = 0;
                    
                }

                // Example: with 9 fruits scored, a state-0 runner raises the count to 10. That
                // loads "1120" and parks the count at 100.
                if  (Controller1119.currentScorePosition ==10){
                   Application.LoadLevel("1120");
                    Controller1119.currentScorePosition = 100;
                }

            }



            // This runs for any collider entering the trigger, not only "CH", while the count is
            // under 10.
            Destroy(this.gameObject);

        }
    }
}
