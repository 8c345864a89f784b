/*
 * A tougher zombie variant with a red aura whose green channel pulses. It worth more score and has
 * more health than the base zombie. Update sets the pulsing green before the base Update sets the
 * fade alpha, and Reset restores the red default after the base reset.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace BTZ
{
    public class PunkZombie : BasicZombie
    {
        /// <summary>
        /// PingPong over the 3 duration moves the value up to 255 and back. It is reset on
        /// completion, so the pulse loops.
        /// </summary>
        private com.dreamwagon.axe.Tween colorTween = new com.dreamwagon.axe.Tween(0f, 255f, 3f, new com.dreamwagon.axe.Function(com.dreamwagon.axe.Function.PingPong));

        /// <summary>
        /// This hides the base class's private default, which is violet; Reset uses this red one
        /// instead.
        /// </summary>
        private Color defaultAuraColor = new Color(255,0,0,255);

        public PunkZombie(Dictionary<int, com.dreamwagon.axe.Animation> animations, Vector2 origin, int id) : 
            base(animations, origin, id)
        {
            // The base constructor has already set a violet aura, so it is overwritten here.
            AuraColor = new Color(255, 0, 0,255);
            MinScore = 23;
            MaxScore = 65;
            MaxHealth = 175;
            Health = MaxHealth;
        }

        public override void Update(GameTime gameTime)
        {
            colorTween.Update(gameTime);
            if(colorTween.IsComplete()) {
                colorTween.Reset();
            }
            // With red fixed at 255, the aura swings between red at green 0 and yellow at green
            // 255.
            this.AuraColor.G = (byte)colorTween.Value;
            base.Update(gameTime);
        }

        public override void Reset()
        {
            // The base Reset sets the aura to violet, so the red default must be assigned after
            // it.
            base.Reset();
            this.alphaTween.Reset();
            this.AuraColor = defaultAuraColor;
        }

        public override Enemy Clone()
        {
            Dictionary<int, com.dreamwagon.axe.Animation> newAnimations = new Dictionary<int, com.dreamwagon.axe.Animation>();
            int index = 0;
            foreach (com.dreamwagon.axe.Animation reference in new List<com.dreamwagon.axe.Animation>(animations.Values))
            {
                com.dreamwagon.axe.Animation animation = new com.dreamwagon.axe.Animation(reference.AnimationTexture, reference.ClipRectangle, reference.Origin, reference.FrameList, 0);
                newAnimations.Add(index, animation);
                index++;
            }
            // Unlike the base clone, this copies the current AuraColor as well, including any
            // pulse or fade state it holds.
            return new PunkZombie(newAnimations, Origin, Id)
            {
                Light = this.Light,
                LightOrigin = this.LightOrigin,
                MoveSpeedX = this.MoveSpeedX,
                MoveSpeedY = this.MoveSpeedY,
                AuraColor = this.AuraColor
            };
        }
    }
}
