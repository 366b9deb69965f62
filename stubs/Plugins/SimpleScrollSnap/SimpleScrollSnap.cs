// Stand-in for Simple Scroll-Snap (DanielLochner.Assets.SimpleScrollSnap): pages through the active
// children of its ScrollRect's content. No scrolling is drawn; the panel changes by GoToPanel or the
// previousButton/nextButton it wires in Setup.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DanielLochner.Assets.SimpleScrollSnap
{
    public class SimpleScrollSnap : MonoBehaviour
    {
        public int startingPanel;
        public Button previousButton;
        public Button nextButton;
        public UnityEvent onPanelSelected = new UnityEvent();

        bool buttonsWired;

        public GameObject[] Panels { get; private set; } = new GameObject[0];
        public int CurrentPanel { get; private set; }
        public int TargetPanel { get; private set; }

        public void Setup(bool updatePosition)
        {
            var content = GetComponent<ScrollRect>().content;
            var panels = new List<GameObject>();
            for (int i = 0; i < content.childCount; i++)
            {
                var child = content.GetChild(i).gameObject;
                if (child.activeInHierarchy) panels.Add(child);
            }
            Panels = panels.ToArray();
            CurrentPanel = TargetPanel = System.Math.Clamp(startingPanel, 0, System.Math.Max(0, Panels.Length - 1));

            if (!buttonsWired)
            {
                buttonsWired = true;
                if (previousButton != null) previousButton.onClick.AddListener(GoToPreviousPanel);
                if (nextButton != null) nextButton.onClick.AddListener(GoToNextPanel);
            }
        }

        public void GoToPanel(int panelNumber)
        {
            if (panelNumber < 0 || panelNumber >= Panels.Length || panelNumber == TargetPanel) return;
            // Both values change at once here, while the real component scrolls toward the target,
            // so its CurrentPanel changes only as the scroll reaches a panel.
            CurrentPanel = TargetPanel = panelNumber;
            onPanelSelected.Invoke();
        }

        public void GoToPreviousPanel() { GoToPanel(TargetPanel - 1); }

        public void GoToNextPanel() { GoToPanel(TargetPanel + 1); }
    }
}
