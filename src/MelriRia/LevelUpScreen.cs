using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// The level-up screen: shows the new level and its bonus until its close button is pressed.
    /// </summary>
    public class LevelUpScreen : AbstarctLevelUpScreen
    {
        public int NewLevel
        {
            get { return newLevel; }
        }

        public long BonusAmount
        {
            get { return bonusAmount; }
        }

        public override void Construct(int newLevel, long bonusAmount, OnClose onClose)
        {
            this.newLevel = newLevel;
            this.bonusAmount = bonusAmount;
            onCloseCallback = onClose;
        }

        /// <summary>
        /// The close button.
        /// </summary>
        public void Close()
        {
            onCloseCallback();
            Destroy(gameObject);
        }
    }
}
