/*
 * Stores battle speed and audio volume in PlayerPrefs and applies them. The stored battle speed is
 * 1 or 2: 1 means normal speed, and any other value means speed-up. Speed-up becomes 3x when
 * DataManager reports triple speed valid, and 2x otherwise. A speed change reaches Time.timeScale
 * only while a battle is in progress.
 */
using UnityEngine;

namespace GameBase
{
    public class PlayerConfigManager
    {
        public const string BattleTimeScale = "BattleTimeScale";

        public const string AudioVolumeValue = "AudioVolumeValue";

        public int GetBattleTimeScale()
        {
            // A missing key defaults to 1, i.e. normal speed.
            if (PlayerPrefs.GetInt(BattleTimeScale, 1) == 1)
            {
                return 1;
            }

            return GetBattleTimeSpeedUp();
        }

        private int GetBattleTimeSpeedUp()
        {
            if (Locator.DataManager.GetIsTripleSpeedValid())
            {
                return 3;
            }

            return 2;
        }

        public void SetBattleTimeScale(int value)
        {
            // Clamping keeps the stored value at 1 or 2, so triple speed is never stored and is
            // always worked out from DataManager.
            value = Mathf.Clamp(value, 1, 2);
            PlayerPrefs.SetInt(BattleTimeScale, value);
            UpdateBattleTimeScale();
        }

        public void UpdateBattleTimeScale()
        {
            if (!Locator.BattleManager.IsInBattle)
            {
                return;
            }

            Time.timeScale = GetBattleTimeScale();
        }

        public void OnBattleTimeSwitch()
        {
            // Cycles 1 to 2 and 2 back to 1.
            var value = PlayerPrefs.GetInt(BattleTimeScale, 1);
            value += 1;
            if (value > 2)
            {
                value = 1;
            }

            SetBattleTimeScale(value);
        }

        public float GetAudioVolumeValue()
        {
            return PlayerPrefs.GetFloat(AudioVolumeValue, 1);
        }

        public float SetAudioVolumeValue(float value)
        {
            // Clamps to 0–1 before saving and before applying to AudioManager, and returns the
            // clamped value so the caller can show what was actually set.
            value = Mathf.Clamp(value, 0, 1);

            PlayerPrefs.SetFloat(AudioVolumeValue, value);

            Locator.AudioManager.SetVolume(value);

            return value;
        }
    }
}
