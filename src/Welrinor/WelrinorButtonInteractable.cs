using UnityEngine;
using UnityEngine.UI;

namespace Welrinor
{
    /// <summary>
    /// While enabled, a click on the Button calls OnClick.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class WelrinorButtonInteractable : MonoBehaviour
    {
        protected void OnEnable()
        {
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        void OnDisable()
        {
            GetComponent<Button>().onClick.RemoveListener(OnClick);
        }

        protected virtual void OnClick()
        {
        }
    }
}
