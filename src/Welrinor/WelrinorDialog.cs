using UnityEngine;
using UnityEngine.UI;

namespace Welrinor
{
    /// <summary>
    /// A message box built from plain GameObjects: a title, a message, an optional icon, a button
    /// per label and an optional "Close" button.
    /// </summary>
    public class WelrinorDialog : WelrinorSingletonSafe<WelrinorDialog>
    {
        public class Result
        {
            /// <summary>
            /// Raised once with the tapped label, or with null for "Close".
            /// </summary>
            public event System.Action<string> Closed;

            internal void Close(GameObject view, CanvasGroup blocked, string buttonText)
            {
                view.SetActive(false);
                Destroy(view);
                if (blocked != null)
                {
                    blocked.interactable = true;
                }
                if (Closed != null)
                {
                    Closed(buttonText);
                }
            }
        }

        public Result Show(string message, string title, string[] buttons = null, bool closable = false, Sprite icon = null, bool modal = false, CanvasGroup parent = null)
        {
            var view = new GameObject("Dialog");
            view.transform.SetParent(transform);
            AddChild<Text>(view, "Title").text = title;
            AddChild<Text>(view, "Message").text = message;
            if (icon != null)
            {
                AddChild<Image>(view, "Icon").sprite = icon;
            }

            // A modal dialog blocks its parent until it closes.
            var blocked = modal ? parent : null;
            if (blocked != null)
            {
                blocked.interactable = false;
            }

            var result = new Result();
            void AddButton(string name, string buttonText)
            {
                AddChild<Button>(view, name).onClick.AddListener(() => result.Close(view, blocked, buttonText));
            }
            foreach (var label in buttons ?? new string[0])
            {
                AddButton(label, label);
            }
            if (closable)
            {
                AddButton("Close", null);
            }
            return result;
        }

        private static T AddChild<T>(GameObject view, string name) where T : Component
        {
            var child = new GameObject(name);
            child.transform.SetParent(view.transform);
            return child.AddComponent<T>();
        }
    }
}
