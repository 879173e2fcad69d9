/*
 * Shows the name and health fraction of the object just attacked for three seconds after each
 * attack event, and hides itself at start. Show cancels any pending Hide before a new one is
 * scheduled, so a series of attacks keeps the bar visible until three seconds after the last one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game
{
    public class TargetHP : UnityEngine.MonoBehaviour
    {
        private const float SHOW_TIME = 3;

        public Slider sliderHP;
        public Text textName;

        private void Show()
        {
            CancelInvoke();
            gameObject.SetActive(true);
        }

        private void Hide()
        {
            gameObject.SetActive(false);
        }

        // Use this for initialization
        private void Start()
        {
            // The listener stays registered while the object is hidden and is removed only in
            // OnDestroy, so an attack event can make the bar visible again.
            Events.instance.AddListener<EventAttackObject>(ActionAttackObject);
            Hide();
        }

        private void OnDestroy()
        {
            Events.instance.RemoveListener<EventAttackObject>(ActionAttackObject);
        }

        private void ActionAttackObject(EventAttackObject res)
        {
            Show();
            SetText(res.name);
            SetSlider(res.curValue, res.maxValue);
            Invoke("Hide", SHOW_TIME);
        }

        private void SetSlider(float curValue, float maxValue)
        {
            // Health 30 of 120 gives a slider value of 0.25.
            sliderHP.value = curValue / maxValue;
        }

        private void SetText(string text)
        {
            textName.text = text;
        }
    }
}
