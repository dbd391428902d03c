using UnityEngine;

namespace KotLibrary
{
    /// <summary>
    /// Sound switch for every clip: AudioListener.volume 1 or 0, shown on the sound button.
    /// </summary>
    public static class CK_Manager
    {
        private static CK_SpriteData mc_Sound;

        /// <summary>
        /// Shows the sprite of the current sound state.
        /// </summary>
        public static void f_InitSprite(CK_SpriteData _sound, object _next)
        {
            mc_Sound = _sound;
            mc_Sound.msr_Button.sprite = AudioListener.volume > 0 ? mc_Sound.ms_On : mc_Sound.ms_Off;
        }

        public static void f_SoundChek()
        {
            AudioListener.volume = AudioListener.volume > 0 ? 0 : 1;
            f_InitSprite(mc_Sound, null);
        }
    }
}
