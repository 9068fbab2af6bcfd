/*
 * Reads a rating settings plist stored with ES2 under the Ratting tag and checks its flags to
 * decide on a custom popup or a rate prompt after a game over.
 */
using UnityEngine;
using PlistCS;
using System.Collections.Generic;

public class function : MonoBehaviour
{
    //Show custom popup name
    private void showCustomPopup()
    {
        if (ES2.Exists(GamePublic.sceneObjectFile + "?tag=Ratting"))
        {
            Dictionary<string, object> dict = (Dictionary<string, object>)Plist.readPlistSource(ES2.Load<string>(GamePublic.sceneObjectFile + "?tag=Ratting"));
            if (dict["CanshowCustomPopup"].ToString() == "YES")
            {
                string nameCustomButton = dict["custom_popup_name"].ToString();
                string contentCustomButton = dict["custom_popup_text"].ToString();
            }
        }
    }

    public static void showCustomRate(int indexGameover)
    {
        // Stops as soon as an isRating flag has been saved as true, so no further prompt is
        // considered.
        if (ES2.Exists(GamePublic.sceneObjectFile + "?tag=isRating") && ES2.Load<bool>(GamePublic.sceneObjectFile + "?tag=isRating"))
        {
            return;
        }
        if (ES2.Exists(GamePublic.sceneObjectFile + "?tag=Ratting"))
        {
            Dictionary<string, object> dict = (Dictionary<string, object>)Plist.readPlistSource(ES2.Load<string>(GamePublic.sceneObjectFile + "?tag=Ratting"));

            Debug.Log("indexGameOver:" + indexGameover + " == " + dict["rateCounter"].ToString());

            // With a rateCounter of 3, game overs 3, 6 and 9 pass, and only while CanRate_ is YES;
            // a rateCounter of 0 throws DivideByZeroException.
            if (indexGameover % int.Parse(dict["rateCounter"].ToString()) == 0 && dict["CanRate_"].ToString() == "YES")
            {
            }
        }
    }
}
