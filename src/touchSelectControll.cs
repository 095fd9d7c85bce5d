using UnityEngine;

/// <summary>
/// On "select": TSMapChangeButton calls action with 1 (Tommy) or 2 (Sunny) before it calls
/// refreshTS on "TS_t" or "TS_s", so the same object is handed the gender here.
/// </summary>
public class touchSelectControll : MonoBehaviour {

	const string className = "touchSelectControll";

	public void action(int gender){
		Util.print(className, "action:" + gender);
		PlayerPrefs.SetInt("gender", gender);

		GameObject ch = GameObject.Find(gender != 2 ? "TS_t" : "TS_s");
		if (ch != null) {
			MainChSelect chSelect = ch.GetComponent<MainChSelect>();
			chSelect.gender = gender;
			chSelect.selectCH();
		}
	}
}
