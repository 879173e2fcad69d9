/*
 * Keeps a settings panel's controls in step with the static values on MyGameManager, and applies
 * those values to audio, fog, camera and quality. Each setting has a handler that copies the
 * control's value into MyGameManager and a matching Update method that writes the stored value
 * back into the control and applies it. OnEnable runs the Update methods through UpdateAll, so
 * reopening the panel shows the stored state. Quality options are built once in Start from the
 * engine's quality names. The language button cycles through a sprite array whose names double as
 * language names.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Settings
{
    public class PanelSettings : MonoBehaviour
    {
        public AverageFPS averageFPS;
        public SaveManager saveManager;
        public Survival.Interface.Menu.PanelMenu panelMenu;

        public Slider sliderSound;
        public Slider sliderMusic;
        public Slider sliderSensitivity;
        public Toggle toggleFog;
        public Toggle toggleAutoTarget;
        public Toggle toggleAutoDistance;
        public Slider sliderAutoDistance;

        /// <summary>
        /// Stays false until Start has filled the dropdown options, so a DropdownQualityUpdate call
        /// from OnEnable before Start only applies the level and does not index the empty option
        /// list.
        /// </summary>
        private bool dropdownQualityInit = false;
        public Dropdown dropdownQuality;
        public Image imglang;
        public Sprite[] langLocaliz;

        void Start()
        {
            DropdownQualityUpdateLang();
        }
        void DropdownQualityUpdateLang()
        {
            string[] names = QualitySettings.names;
            dropdownQuality.ClearOptions();

            foreach (string n in names)
            {
                // Each caption is looked up with the key "#Quality" plus the engine's level name,
                // and options are added in QualitySettings.names order so an option index equals a
                // quality level index.
                Dropdown.OptionData data = new Dropdown.OptionData( Localization.GetText("#Quality"+n));
                dropdownQuality.options.Add(data);
            }
            dropdownQualityInit = true;

            // Runs once options exist so the selection and caption reflect the stored level; the
            // earlier OnEnable pass skipped that part.
            DropdownQualityUpdate();
        }

        void OnEnable()
        {
            UpdateAll();
        }

        public void UpdateAll()
        {
            SliderMusicUpdate();
            SliderSoundUpdate();
            ToggleFogUpdae();
            ToggleAutoTargetUpdate();
            ToggleAutoDistanceUpdate();
            SliderAutoDistanceUpdate();
            SliderSensitivityUpdate();
            DropdownQualityUpdate();
            SwitchLangUpdate();
        }

        public void SliderMusic()
        {
            MyGameManager.musicVolume = sliderMusic.value;
            SliderMusicUpdate();
        }
        public void SliderMusicUpdate()
        {
            // The value is written back only when it differs; the volume is applied either way.
            if (sliderMusic.value != MyGameManager.musicVolume)
            {
                sliderMusic.value = MyGameManager.musicVolume;
            }
            MyMusic.volume = MyGameManager.musicVolume;
        }

        public void SliderSound()
        {
            MyGameManager.soundVolume = sliderSound.value;
            SliderSoundUpdate();
        }
        public void SliderSoundUpdate()
        {
            if (sliderSound.value != MyGameManager.soundVolume)
            {
                sliderSound.value = MyGameManager.soundVolume;
            }
            MySound.volume = MyGameManager.soundVolume;
        }

        public void SliderSensitivity()
        {
            // Maps the 0–1 slider linearly onto the integer range and truncates: with Min 1 and
            // Max 11, a slider at 0.57 gives (int)(10 × 0.57) = 5, then 6.
            int v = (int)((MyGameManager.MaxCameraSesitivity - MyGameManager.MinCameraSesitivity) * sliderSensitivity.value);
            v += MyGameManager.MinCameraSesitivity;
            MyGameManager.cameraSesitivity = v;
            WorldEvents.SetCameraSesitivity(MyGameManager.cameraSesitivity);
        }
        public void SliderSensitivityUpdate()
        {
            // Pushes the stored sensitivity to listeners even when the slider already matches,
            // then converts it back to 0–1; after truncation, 6 in the range 1–11 shows as 0.5,
            // not the 0.57 that was dragged.
            WorldEvents.SetCameraSesitivity(MyGameManager.cameraSesitivity);
            float v = MyGameManager.cameraSesitivity - MyGameManager.MinCameraSesitivity;
            v /= (MyGameManager.MaxCameraSesitivity - MyGameManager.MinCameraSesitivity);
            if (sliderSensitivity.value != v)
            {
                sliderSensitivity.value = v;
            }
        }

        public void ToggleFog()
        {
            MyGameManager.fog = toggleFog.isOn;
            ToggleFogUpdae();
        }
        public void ToggleFogUpdae()
        {
            if (toggleFog.isOn != MyGameManager.fog)
            {
                toggleFog.isOn = MyGameManager.fog;
            }
            // The engine fog flag is set every time, so opening the panel also restores fog from
            // the stored value.
            RenderSettings.fog = MyGameManager.fog;
        }

        public void ToggleAutoTarget()
        {
            // Only stores the flag; nothing is applied here.
            MyGameManager.autoTarget = toggleAutoTarget.isOn;
        }
        public void ToggleAutoTargetUpdate()
        {
            if (toggleAutoTarget.isOn != MyGameManager.autoTarget)
            {
                toggleAutoTarget.isOn = MyGameManager.autoTarget;
            }
            toggleAutoTarget.isOn = MyGameManager.autoTarget;
        }

        public void ToggleAutoDistance()
        {
            // The toggle means manual distance, so its state is stored inverted: toggle on gives
            // autoDistance false.
            MyGameManager.autoDistance = !toggleAutoDistance.isOn;
            ToggleAutoDistanceUpdate();
        }
        public void ToggleAutoDistanceUpdate()
        {
            bool man = !MyGameManager.autoDistance;
            if (toggleAutoDistance.isOn != man)
            {
                toggleAutoDistance.isOn = man;
            }
            // The distance slider can be dragged only while manual distance is on.
            sliderAutoDistance.interactable = man;
        }

        public void SliderAutoDistance()
        {
            // Same linear 0–1 to integer mapping as sensitivity; the result goes to averageFPS
            // rather than straight into MyGameManager, while SliderAutoDistanceUpdate reads
            // MyGameManager.cameraDistance.
            int v = (int)((MyGameManager.MaxCameraDistance - MyGameManager.MinCameraDistance) * sliderAutoDistance.value);
            v += MyGameManager.MinCameraDistance;
            averageFPS.SetCameraDistance(v);
        }
        public void SliderAutoDistanceUpdate()
        {
            float v = MyGameManager.cameraDistance - MyGameManager.MinCameraDistance;
            v /= (MyGameManager.MaxCameraDistance - MyGameManager.MinCameraDistance);
            if (sliderAutoDistance.value != v)
            {
                sliderAutoDistance.value = v;
            }
        }

        public void DropdownQuality()
        {
            // The dropdown index is stored directly as the quality level.
            MyGameManager.qualityLevel = dropdownQuality.value;
            DropdownQualityUpdate();
        }
        public void DropdownQualityUpdate()
        {
            int qualityLevel = QualitySettings.GetQualityLevel();
            // The engine level is changed only when it differs from the stored one.
            if ( qualityLevel != MyGameManager.qualityLevel)
            {
                QualitySettings.SetQualityLevel(MyGameManager.qualityLevel);
            }

            if (dropdownQualityInit)
            {
                if (dropdownQuality.value != MyGameManager.qualityLevel)
                {
                    dropdownQuality.value = MyGameManager.qualityLevel;
                }

                // The caption is rewritten from the selected option so it shows the localized text
                // for the current value.
                dropdownQuality.captionText.text = dropdownQuality.options[dropdownQuality.value].text;
            }
        }

        public void SwitchLang()
        {
            // Finds the current sprite by name; when it is not in the array the index is -1 and
            // (-1 + 1) % Length picks the first language. With three sprites at index 2, the next
            // is (2 + 1) % 3 = 0.
            int i = FindLangWithName(imglang.sprite.name);
            i = (i + 1) % langLocaliz.Length;
            Localization.instance.SetLanguage(langLocaliz[i].name, true);
            SwitchLangUpdate();
        }
        public void SwitchLangUpdate()
        {
            // Matches the icon to the language Localization reports; if no sprite name matches,
            // the icon is left as it was.
            int i = FindLangWithName(Localization.instance.Lang.ToString());
            if (i >= 0)
            {
                imglang.sprite = langLocaliz[i];
            }
        }

        private int FindLangWithName(string langName)
        {
            // Returns the first sprite whose name compares equal through CompareTo, which is
            // culture-sensitive, or -1.
            for (int i = 0; i < langLocaliz.Length; i++)
            {
                if (langLocaliz[i].name.CompareTo(langName) == 0)
                {
                    return i;
                }
            }
            return -1;
        }

        public void FollowVK()
        {
            MyOpenURL.OpenUrlVKontakte();
        }

        public void FollowFB()
        {
            MyOpenURL.OpenUrlFacebook();
        }

        public void SaveAndExit()
        {
            // Saves before returning to the menu panel.
            saveManager.SaveGame();
            panelMenu.Show();
        }
    }
}
