/*
 * Enemy holds one foe's map position, steering direction, health, look and score-marker state, all
 * changed through its properties and per-frame methods. ReactTo hands a neighbour to the current
 * Behavior when it is within detection distance and adds any reaction to Direction; ResetThink
 * clears what ReactTo stored. Update runs the hit and stun cooldown tweens and the "high" colour
 * and scale pulse. It also counts time spent off the map, which switches the behavior to blood
 * lust, and returns finished score markers to a fixed pool. Hit takes damage only once the hit
 * cooldown has run out; the player overload also awards score and spawns a marker that Draw
 * renders. Reset restores per-life state so an instance can be reused.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ
{
	public class Enemy
	{
		//Behaviors
		private SeparationBehavior	defaultBehavior;
		/// <summary>
		/// Update switches to this behavior once the enemy has been off the map too long; Reset
		/// puts defaultBehavior back.
		/// </summary>
		public BloodLustBehavior bloodLustBehavior;
		
		/// <summary>
		/// Map coordinates, not screen pixels: ScreenPosition scales and offsets this, and
		/// isOffscreen compares it to BTZ.MAP_SIZE.
		/// </summary>
		private Vector2 position = new Vector2();
		
		private int id;
		private Behavior behavior;
		private AIParameters aiParams;
		
		protected Dictionary<int, Animation> animations;
		private Vector2 direction = new Vector2();
		private Vector2 origin;
		
		private Color drawColor = Color.White;
		private float scale = 1.0f;
		private float rotation = 0f;
		
		/// <summary>
		/// Only the width and height of hitRectRef are read; hitRect is rebuilt from them by the
		/// HitRect getter, centred on the screen position.
		/// </summary>
		protected Rectangle hitRectRef = new Rectangle();
		protected Rectangle hitRect = new Rectangle();

		private int currentAnimation;
		private float moveSpeedX;
		private float moveSpeedY;
		
		private bool isHigh = false;
		/// <summary>
		/// Scale bounces from 1 to 1.2 with TinyBounce, but Update only advances and applies it
		/// while isHigh is set.
		/// </summary>
		private Tween highScaleTween = new Tween(1, 1.2f, 0.7f, new Function(Function.TinyBounce)); 
		private ColorUtil colorUtil = new ColorUtil(80);

		private bool isAlive = true;
		private bool isReadyToRemove = false;
		private bool isBoss = false;
		/// <summary>
		/// Reset clears isReadyToRemove but leaves removeReady unchanged.
		/// </summary>
		private bool removeReady = false;

		private Texture2D light;
		private Vector2 lightOrigin;

		private int health;
		private int maxhealth;
		
		private int damage = 24;

		/// <summary>
		/// Whole milliseconds off the map, summed by Update and never lowered there, so time off
		/// screen counts even across returns; only Reset zeroes it. After more than 5000 the
		/// behavior becomes blood lust.
		/// </summary>
		private float offScreenTime = 0;
		public static float MAX_OFFSCREEN_TIME = 5000f;

		/// <summary>
		/// Per-instance fields that RaveBoss overwrites with ±1.2.
		/// </summary>
		public Vector2 MAX_MOVE_SPEED = new Vector2(1.8f, 1.8f);
		public Vector2 MIN_MOVE_SPEED = new Vector2(-1.8f, -1.8f);
		private float targetChangeTime = 0f;

		private AI ai;
		
		/// <summary>
		/// Tweens from 0 to 0 act as plain timers: a hit restarts them, and damage or a stun
		/// restart is only allowed once IsComplete reports true.
		/// </summary>
		public Tween StunDelayTween = new Tween(0, 0, 0.03f);
		private Tween hitDelayTween = new Tween(0, 0, 0.04f);

		protected float reactionDistance;
		protected Vector2 reactionLocation;
		
		protected Vector2 screenPosition;

		private int minScore;
		private int maxScore;

		private static System.Random rnd = new System.Random();

		private Vector2 otherLocation;

		/// <summary>
		/// 128 markers are preallocated through BTZ.CreateScoreMarker; Hit stops allocating once
		/// active plus pending markers reach 114.
		/// </summary>
		public Pool<ScoreMarker> scoreMarkerPool = new Pool<ScoreMarker>(new ScoreMarker[128], BTZ.CreateScoreMarker);
		
		/// <summary>
		/// Scratch list, refilled each Update so that scoreMarkers is not changed while it is being
		/// iterated.
		/// </summary>
		private List<ScoreMarker> scoreMarkersToRemove = new List<ScoreMarker>();
		private List<ScoreMarker> scoreMarkers  = new List<ScoreMarker>();

		/// <summary>
		/// behavior is left unassigned here; it is only set by Reset or the Behavior setter, so one
		/// of them must run before ReactTo.
		/// </summary>
		public Enemy(Dictionary<int, Animation> animations, Vector2 origin)
		{
			AIParams = AIHelper.CreateDefaultAIParams();
			this.animations = animations;
			this.origin = origin;
			defaultBehavior = new SeparationBehavior(this);
			bloodLustBehavior = new BloodLustBehavior(this);
		}
        
		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		/// <summary>
		/// health is copied from maxhealth, so MaxHealth must be set before calling this. Position,
		/// direction, cooldown tweens and score markers are kept.
		/// </summary>
		public virtual void Reset()
		{
			isHigh = false;
			highScaleTween.Reset();
			behavior = defaultBehavior;
			drawColor = Color.White;
			scale = 1.0f;
			isAlive = true;
			isReadyToRemove = false;
			offScreenTime = 0;
			health = maxhealth;
		}

		public Behavior Behavior
		{
			get { return behavior; }
			set { behavior = value; }
		}
		
		public AIParameters AIParams
		{
			get { return aiParams; }
			set { aiParams = value; }
		}
		
		public Dictionary<int, Animation> Animations
		{
			get { return animations; }
			set { animations = value; }
		}

		public Vector2 Position
		{
			get { return position; }
			set { position = value; }
		}

		public float PositionX
		{
			set { position.X = value; }
		}

		public float PositionY
		{
			set { position.Y = value; }
		}

		public Vector2 Direction
		{
			get { return direction; }
			set { direction = value; }
		}

		public float DirectionX
		{
			set { direction.X = value; }
		}

		public float DirectionY
		{
			set { direction.Y = value; }
		}
		
		public Color DrawColor
		{
			get { return drawColor; }
			set { drawColor = value; }
		}

		public float Scale
		{
			get { return scale; }
			set { scale = value; }
		}

		public float Rotation
		{
			get { return rotation; }
			set { rotation = value; }
		}

		public Vector2 Origin
		{
			get { return origin; }
			set { origin = value; }
		}

        public Rectangle HitRectRef
        {
            get { return hitRectRef; }
            set { hitRectRef = value; }
        }

        /// <summary>
        /// Example: hitRectRef 100x100 with _SCALE 2 gives 200x200, with X = screen X − 100. The
        /// field is updated as well as returned, and Hit reads its height later.
        /// </summary>
        public Rectangle HitRect
        {
            get
            {
                hitRect.Width = (int)(hitRectRef.Width * BTZ._SCALE);
                hitRect.Height = (int)(hitRectRef.Height * BTZ._SCALE);
                hitRect.X = (int)(ScreenPosition.X - (hitRect.Width / 2f));
                hitRect.Y = (int)(ScreenPosition.Y - (hitRect.Height / 2f));
                return hitRect;
            }
        }

        public bool IsHigh
		{
			get { return isHigh; }
			set { isHigh = value; }
		}
		
		public bool IsAlive
		{
			get { return isAlive; }
			set { isAlive = value; }
		}
		
		public bool IsReadyToRemove
		{
			get { return isReadyToRemove; }
			set { isReadyToRemove = value; }
		}

		public bool IsBoss
		{
			get { return isBoss; }
			set { isBoss = value; }
		}
		
		public bool RemoveReady
		{
			get { return removeReady; }
			set { removeReady = value; }
		}

		public int CurrentAnimation
		{
			get { return currentAnimation; }
			set { currentAnimation = value; }
		}
			
		public float MoveSpeedX
		{
			get { return moveSpeedX; }
			set { moveSpeedX = value; }
		}
		
		public float MoveSpeedY
		{
			get { return moveSpeedY; }
			set { moveSpeedY = value; }
		}

		public Texture2D Light
		{
			get { return light; }
			set { light = value; }
		}

		public Vector2 LightOrigin
		{
			get { return lightOrigin; }
			set { lightOrigin = value; }
		}

		public int Health
		{
			get { return health; }
			set { health = value; }
		}
		
		public int MaxHealth
		{
			get { return maxhealth; }
			set { maxhealth = value; }
		}

		public int Damage
		{
			get { return damage; }
			set { damage = value; }
		}
				
		public float TargetChangeTime
		{
			get { return targetChangeTime; }
			set { targetChangeTime = value; }
		}

		public AI AI
		{
			get { return ai; }
			set { ai = value; }
		}

		public float ReactionDistance {
			get { return reactionDistance; }
		}

		public Vector2 ReactionLocation {
			get { return reactionLocation; }
		}

		/// <summary>
		/// This overload checks the hit cooldown but never restarts it, so every call made while it
		/// is complete subtracts damage. The IsAlive check ensures Killed runs only once.
		/// </summary>
		public void Hit(int damage)
		{
			if (hitDelayTween.IsComplete())
			{
				Health -= damage;
				if (IsAlive && Health <= 0)
				{
					IsAlive = false;
					Killed();
				}
			}
		}

		/// <summary>
		/// This overload only subtracts health and does not handle death; RaveBoss checks for death
		/// after calling it.
		/// </summary>
		public virtual void Hit(Player player, Projectile p)
		{
			if (StunDelayTween.IsComplete())
			{
				StunDelayTween.Reset();
			}
			
			if (hitDelayTween.IsComplete())
			{
				hitDelayTween.Reset();
				health -= p.Damage;
				player.ScoreDrawTween.Reset();

				// 128 − 14 = 114 markers may be live or awaiting release at once.
				if (scoreMarkers.Count + scoreMarkersToRemove.Count < (128-14))
				{
					// Random.Next excludes its upper bound. Example: min 20, max 75, damage 50
					// gives 20..74 × 0.5, truncated to 10..37.
					int scoreMarkerscore = (int)(rnd.Next(minScore,maxScore)*(p.Damage/100.0f));
					player.Score += scoreMarkerscore;

					ScoreMarker marker = scoreMarkerPool.alloc();
					marker.position.X = Position.X;
					// hitRect holds whatever the HitRect getter last computed, and stays
					// zero-sized until that getter has run.
					marker.position.Y = Position.Y - (hitRect.Height/2); 
					marker.Init(scoreMarkerscore);
					scoreMarkers.Add(marker);
				}

			}
		}
		
		public Vector2 ScreenPosition
		{
			get
			{
				// Example: position (10,20), _SCALE 2, _OFFSET (5,5) gives (25,45).
				screenPosition = (position * BTZ._SCALE) + BTZ._OFFSET;
				return screenPosition;
			}
		}

		public int MinScore {
			get{ return minScore; }
			set{ minScore = value; }
		}

		public int MaxScore {
			get{ return maxScore; }
			set{ maxScore = value; }
		}
		
		public List<ScoreMarker> ScoreMarkers
		{
			get {return scoreMarkers;}
			set {scoreMarkers = value;}
		}
		
		public virtual void Killed()
		{}

		/// <summary>
		/// The clone shares the same animations dictionary and copies no health, stats or light.
		/// </summary>
		public virtual Enemy Clone()
		{
			return new Enemy(animations, origin);
		}
		
		public virtual void ResetThink()
		{
			reactionDistance = 0;
			reactionLocation = Vector2.Zero;
		}
		
		
		
		/// <summary>
		/// The distance is taken to the neighbour's position, and the Behavior runs only inside
		/// AIParams.DetectionDistance. Reactions add up in Direction without being normalised here.
		/// </summary>
		public virtual void ReactTo(Enemy enemy)
		{
			if (enemy != null) {
				otherLocation = enemy.Position;
					
				AIHelper.ClosestLocation(ref position, ref otherLocation, out reactionLocation);
				reactionDistance = Vector2.Distance(Position, otherLocation);
				
				if (reactionDistance < AIParams.DetectionDistance)
				{
					this.Behavior.Update(enemy, AIParams);
					if (this.Behavior.Reacted)
					{
						Direction += this.Behavior.Reaction;
					}	
				}
			}
		}

		public virtual void Update(GameTime gameTime)
		{
			// Milliseconds is the TimeSpan component (0–999), so all timers here advance in whole
			// milliseconds.
			float elapsed = gameTime.ElapsedGameTime.Milliseconds;
			
			hitDelayTween.Update(gameTime);
			StunDelayTween.Update(gameTime);
			
			if (isHigh)
			{
				colorUtil.Update(gameTime);
				drawColor = colorUtil.CurrentColor;
				highScaleTween.Update(gameTime);
				scale = highScaleTween.Value;
			}
			
			if (isOffscreen())
			{
				offScreenTime += elapsed;
			}
			
			if (offScreenTime > MAX_OFFSCREEN_TIME)
			{
				behavior = bloodLustBehavior;
			}
			
			targetChangeTime += elapsed;
			
			// Two passes: completed markers are collected first, then freed back to the pool and
			// dropped from the live list.
			scoreMarkersToRemove.Clear();
			for (int i = 0; i < scoreMarkers.Count; i++)
			{
				scoreMarkers[i].Update(gameTime);
				if (scoreMarkers[i].IsCompleted())
				{
					scoreMarkersToRemove.Add(scoreMarkers[i]);
				}
			}
			
			for (int i = 0; i < scoreMarkersToRemove.Count; i++)
			{
				scoreMarkerPool.free(scoreMarkersToRemove[i]);
				scoreMarkers.Remove(scoreMarkersToRemove[i]);
			}
		}

		public virtual void DrawToLightMap(SpriteBatch spriteBatch)
		{
			
		}
		
		/// <summary>
		/// Begins and ends its own batch, so the caller must not have this SpriteBatch open.
		/// </summary>
		public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied);
			
			for (int i = 0; i < scoreMarkers.Count; i++)
			{
				scoreMarkers[i].Draw(gameTime, spriteBatch);
			}
			
			spriteBatch.End();
		}
		
		/// <summary>
		/// The edges count as on the map: X exactly 0 or MAP_SIZE.X is not off screen.
		/// </summary>
		public bool isOffscreen()
		{
			if (position.X < 0 || position.X > BTZ.MAP_SIZE.X) return true;
			else if (position.Y < 0 || position.Y > BTZ.MAP_SIZE.Y) return true;
			return false;
		}
	}
}
