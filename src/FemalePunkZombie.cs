/*
 * Gives this zombie kind its score range and health, and animates its green aura. Each frame a
 * ping-pong tween drives the aura's blue channel between 0 and 255, and the tween restarts when it
 * completes, so the aura keeps shifting between green and cyan. Reset puts back the plain green
 * aura. Clone builds new Animation objects from each source animation's texture, clip, origin and
 * frame list, then copies the movement, light and aura settings.
 */
using System.Collections.Generic;
using com.dreamwagon.axe;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace BTZ
{
    public class FemalePunkZombie : BasicZombie
    {
        /// <summary>
        /// Runs from 0 to 255 over 3 with ping-pong easing. Update resets it on completion so the
        /// pulse repeats indefinitely.
        /// </summary>
        private Tween colorTween = new Tween(0, 255, 3f, new Function(Function.PingPong));
        private Color defaultAuraColor = new Color(0, 255, 0, 255);

        public FemalePunkZombie(Dictionary<int, Animation> animations, Vector2 origin, int id) : base(animations, origin, id) {
            this.AuraColor = new Color(0, 255, 0, 255);
            this.MinScore = 23;
            this.MaxScore = 65;
            this.MaxHealth = 175;
            this.Health = this.MaxHealth;
        }

        public override void Update(GameTime gameTime)
        {
            colorTween.Update(gameTime);
            if (colorTween.IsComplete()) {
                colorTween.Reset();
            }
            // The tween value is truncated to a byte. Red stays 0 and green stays 255, so only the
            // blue mix changes.
            AuraColor.B = (byte)colorTween.Value;
 	        base.Update(gameTime);
        }

        public override void Reset()
        {
            base.Reset();
            // Restores the constructor's green, since Update has been overwriting AuraColor.B.
            AuraColor = defaultAuraColor;
        }

        public override Enemy Clone()
        {
            Dictionary<int, Animation> newAnimations = new Dictionary<int, Animation>();
            int count = 0;
            // Keys are renumbered from 0 in the order Values enumerates. A source whose keys are
            // not 0..n-1 in that order can end up with animations under different keys in the
            // clone.
            foreach (Animation a in new List<Animation>(base.animations.Values))
            {
                Animation newAnimation = new Animation(a.AnimationTexture, a.ClipRectangle, a.Origin, a.FrameList, 0);
                newAnimations.Add(count++, newAnimation);
            }
            // The initializer runs after the constructor, so the copied AuraColor replaces the
            // green that the constructor sets.
            return new FemalePunkZombie(newAnimations, this.Origin, this.Id) { Light = this.Light, LightOrigin = this.LightOrigin, MoveSpeedX = this.MoveSpeedX, MoveSpeedY = this.MoveSpeedY, AuraColor = AuraColor };
        }

    }

}
