using System.Collections.Generic;
using Lanravex.Data.Events;
using UnityEngine;

namespace Lanravex.UI.Core {

    /// <summary>
    /// Shows one menu of all at a time, switching instantly; Start shows initialMenu. Hidden menus
    /// stay active, scaled to zero, so they can be refreshed before they are shown. The history
    /// holds the menus that led to the current one, without repeats: going to one goes back to it.
    /// A menu's buttons are enabled when it has come in.
    /// </summary>
    public class Menus : MonoBehaviour {

        public Menu[] all;
        public Menu initialMenu;

        private Menu current;
        private readonly List<Menu> history = new List<Menu>();

        private void Start() {
            foreach (Menu menu in all) {
                SetShown(menu, false);
            }
            Transition(initialMenu);
        }

        private void Update() {
            if (Input.GetKeyDown(KeyCode.Escape) && current != null) {
                current.BackButtonPressed();
            }
        }

        public T Get<T>() where T : Menu {
            foreach (Menu menu in all) {
                if (menu is T found) {
                    return found;
                }
            }
            return null;
        }

        public void Transition<T>(Callback callback = null) where T : Menu {
            Transition(Get<T>(), callback);
        }

        public void Transition(Menu menu, Callback callback = null) {
            Menu old = current;
            int index = history.IndexOf(menu);
            if (index >= 0) {
                history.RemoveRange(index, history.Count - index);
            } else if (old != null && old != menu) {
                history.Add(old);
            }
            if (old != null) old.TransitionOutStarting();
            SetShown(menu, true);
            menu.TransitionInStarting();
            if (old != null && old != menu) SetShown(old, false);
            current = menu;
            menu.SetAllButtonsEnabled(true);
            menu.TransitionInDone();
            if (old != null) old.TransitionOutDone();
            if (callback != null) callback();
        }

        private static void SetShown(Menu menu, bool shown) {
            menu.transform.localScale = shown ? Vector3.one : Vector3.zero;
        }

        /// <summary>
        /// Does nothing on the first menu.
        /// </summary>
        public void TransitionToPrevious() {
            if (history.Count > 0) {
                Transition(history[history.Count - 1]);
            }
        }

    }

}
