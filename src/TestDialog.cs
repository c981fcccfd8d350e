/*
 * Debug screen with four IMGUI buttons. They open the gold purchase dialogs, a toast, and a
 * two-button dialog whose Closed handler logs which button was pressed.
 */
using Welrinor;
using UnityEngine;

public class TestDialog : MonoBehaviour
{
    public void BuyGold()
    {
        // Goes straight to the bag purchase, whereas GenericGold lets AddGoldDialog choose the
        // SKU.
        BuyDialog.Instance.BuyItem("bollywoodslots.gold.bag");
    }

    public void GenericGold() 
    {
        BuyDialog.Instance.AddGoldDialog();
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(20, 20, 150, 100), " buy Gold"))
            BuyGold();

        if (GUI.Button(new Rect(20, 200, 150, 100), " buy GoldGeneric"))
            GenericGold();

        if (GUI.Button(new Rect(20, 400, 150, 100), " Toast"))
            WelrinorToast.Instance.Show("Toast");

        if (GUI.Button(new Rect(20, 600, 150, 100), " dialog"))
            WelrinorDialog.Instance.Show("test dialog text", "dialog title", new string[] { "but1", "but2" }, true).Closed += delegate(string buttonText)
            {
            if (buttonText == "but1")
                Debug.Log("first button pressed");

            if (buttonText == "but2")
                Debug.Log("second button pressed");
        };
    }
}
