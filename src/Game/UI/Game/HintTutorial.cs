/*
 * Step-by-step overlay for one tutorial level, made of a veil, an arrow and a set of texts for
 * each page. LevelStarted turns it on only for tutorialLevelId. Each ControlReturningAfterMove
 * with a hint on offer advances one page; after the last page it switches off and opens
 * HintTutorialCompletedMenu. HintClicked hides the overlay but leaves active set, so IsActive
 * stays true until the tutorial completes.
 */
using Lanravex.Animation;
using Lanravex.Data.Core;
using Lanravex.Extensions;
using Lanravex.Levels.Core;
using Lanravex.UI.Core;
using Game.Levels;
using Game.UI.HintTutorialCompleted;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Game
{
    public class HintTutorial : MonoBehaviour
    {
    
        public LevelId tutorialLevelId;
        public GameObject veil;
        public GameObjects[] textsPerPage;
        public GameObject arrow;
        public Menus menus;
    
        private int currentPage;
        private bool active;

        public void LevelStarted(Level level)
        {
            active = level.id.Equals(tutorialLevelId);
            if (active)
            {
                SetActivePage(0);
            }
            else
            {
                // On other levels, every child object is hidden.
                foreach (Transform child in transform)
                {
                    child.gameObject.SetActive(false);
                }
            }
        }

        private void SetActivePage(int page)
        {
            currentPage = page;
            veil.SetActive(true);
            arrow.SetActive(true);
            for (int p = 0; p < textsPerPage.Length; p++)
            {
                for (int t = 0; t < textsPerPage[p].values.Length; t++)
                {
                    // Only the texts of the chosen page stay visible; the texts of all other pages
                    // are turned off.
                    textsPerPage[p].values[t].SetActive(p == page);
                }
            }
            // The veil is reset to a clear color and its animation restarted, so each page starts
            // the veil animation afresh.
            veil.GetComponent<Image>().color = Color.clear;
            veil.GetComponent<LoopableAnimation>().Restart();
            LoopableAnimation[] arrowLoopables = arrow.GetComponents<LoopableAnimation>();
            foreach (LoopableAnimation loopable in arrowLoopables)
            {
                loopable.Restart();
            }
            arrow.ScaleToZero();
        }

        public bool IsActive()
        {
            return active;
        }

        public void HintClicked()
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(false);
            }
        }

        public void ControlReturningAfterMove(bool shouldOfferHint)
        {
            if (active && shouldOfferHint)
            {
                // With three pages, page 0 shows at the start. Moves with a hint on offer step to
                // pages 1 and 2, and the next such move ends the tutorial.
                if (currentPage < textsPerPage.Length - 1)
                {
                    SetActivePage(currentPage + 1);
                } 
                else
                {
                    active = false;
                    menus.Transition<HintTutorialCompletedMenu>();
                } 
            }
        }

        public bool InForeground()
        {
            // The veil's visibility decides whether GameMenu ignores the back button.
            return veil.activeInHierarchy;
        }

    }
}
