using UnityEngine;

public class Util {

	/// <summary>
	/// Every line starts with [ALNOTIA][class], like PopupController's and MsgPopup's own print.
	/// </summary>
	public static void print(string className, string message){
		Debug.Log("[ALNOTIA][" + className + "]" + message);
	}
}
