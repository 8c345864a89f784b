/*
 * Keeps one player's world position, health, guns, projectiles in flight, score markers, med-pack
 * state and revive particles. Update runs the per-frame work in a fixed order: it decays speed,
 * advances the med aura and hit flash, counts down the invulnerability window, updates projectiles
 * and recycles finished ones, reads input while alive, checks the Y button for a med pack, then
 * updates the gun, score markers and particles. Draw expects a sprite batch already begun by the
 * caller. It ends and restarts that batch several times with different blend states, and it leaves
 * a default batch open at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using com.dreamwagon.axe;

namespace BTZ
{
	public class Player
	{
		ParticleEmitter emitterLifeForce;
		EntityList entities;

		private Dictionary<int,Animation> animations;
		private Vector2 position;
		protected Rectangle hitRectRef;

		private bool isControllingPlayer;

		private Texture2D light;
		private Vector2 lightOrigin;
		private float moveSpeed = 3f;
		private float rotation = 0;

		protected Rectangle hitRect = new Rectangle();
		private int index = 0;

		private string playerName = "";
		private bool isAlive = true;

		private bool hasMedPack= true;

		List<ScoreMarker> scoreMarkersToRemove = new List<ScoreMarker> ();
		List<ScoreMarker> scoreMarkers = new List<ScoreMarker> ();
		private int currentGunId = 0;
		private PlayerAnimationType currentAnimation = PlayerAnimationType.Idle;
		private int nextAmmoCount;
		private Dictionary<int, Gun> availableGuns;

		private PlayerControl playerControl;

		List<Projectile> projectileListToRemove = new List<Projectile> ();
		List<Projectile> projectileList = new List<Projectile> ();
		private Color auraColor;

		private int kills = 0;
		private float health;
		private int maxhealth = 100;
		private int score = 0;
		public const float MAX_MOVE_SPEED = 4.4f;
		public const float MIN_MOVE_SPEED = 3f;
		/// <summary>
		/// Update frees each finished projectile into the slot given by its Id, so each Id must be
		/// 0 to 5 and match the pool that created it.
		/// </summary>
		public Pool<Projectile>[] ProjectilePool = new Pool<Projectile>[6];
		Tween scoreDrawTween = new Tween (0, 0, 0.2f);
		public Tween hitTween = new Tween (0, 0, .5f);
		ColorUtil colorUtil = new ColorUtil();
		Color hitColor = Color.White;
		public Pool<ScoreMarker> scoreMarkerPool = new Pool<ScoreMarker> (new ScoreMarker[128], BTZ.CreateScoreMarker);
		/// <summary>
		/// While this window is open, Hit is ignored and Draw overlays the hit color. The window is
		/// counted in Update from elapsed milliseconds.
		/// </summary>
		public const float HIT_DELAY = 800;//milliseconds
		float HIT_DELAY_COUNT = 0;
		private bool CAN_HIT = true;
		private MedAura medAura = new MedAura ();
		public const string defaced = "DEFACED!";
		public const string pressY = "Press Y to use Med-Pack";
		private Vector2 pressYTxtPosOffset = new Vector2 (0, 22);
		public const int MAX_AMMO = 99;
		/// <summary>
		/// Builds six fixed-size projectile pools, the guns with their starting ammo and the
		/// emitter for the revive burst. The emitter creates nothing until createReviveExplosion
		/// runs.
		/// </summary>
		public Player (Dictionary<int, Animation> animations, Vector2 origin, PlayerIndex playerIndex)
		{
			ProjectilePool[0] = new Pool<Projectile> (new Projectile[96], BTZ.CreateBullet);
			ProjectilePool[1] = new Pool<Projectile> (new Projectile[134], BTZ.CreateShotgunBullet);
			ProjectilePool[2] = new Pool<Projectile> (new Projectile[96], BTZ.CreateChain);
			ProjectilePool[3] = new Pool<Projectile> (new Projectile[150], BTZ.CreateParticle);
			ProjectilePool[4] = new Pool<Projectile> (new Projectile[224], BTZ.CreateFire);
			ProjectilePool[5] = new Pool<Projectile> (new Projectile[32], BTZ.CreateGrenade);
			// This local is true when this player's pad index equals the input manager's
			// controlling player, and it is copied into the field below.
			var isControllingPlayer = playerIndex == InputManager.controllingPlayer;
			hitRectRef = new Rectangle (0,0,60,60);
			this.animations = animations;
			this.isControllingPlayer = isControllingPlayer;
			playerControl = new PlayerControl (playerIndex, this);
			availableGuns = GunHelper.createGuns ();

			// Needs availableGuns set first, because ResetGuns selects the default gun and gives
			// every gun 25 rounds.
			ResetGuns ();

			entities = new EntityList ();
			emitterLifeForce = new ParticleEmitter ();
			emitterLifeForce.Factory = FullParticle.Factory;
			emitterLifeForce.Renderer = FullParticle.Renderer;

			emitterLifeForce.Blend = BlendState.Additive;
			emitterLifeForce.Capacity = new Rangei (64);
			emitterLifeForce.BurstAmount = new Rangei (8);
			emitterLifeForce.BurstCapacity = new Rangei (8);
			emitterLifeForce.ParticleLife = new Rangef (1.3f);
			emitterLifeForce.Volume = new VolumeEllipse (80);
			emitterLifeForce.Velocity = new VelocityDirectional (0, 6.28f, 170, 720);
			emitterLifeForce.AddInitializer (new InitializeColor (Colors.particleColors));
			emitterLifeForce.AddInitializer (new InitializeTile (new Tile(BTZ.particle, 0, 0, 8, 8)));
			emitterLifeForce.AddInitializer (new InitializeAngleVelocity (0.2f, 2.8f));
			emitterLifeForce.AddInfluence (new InfluenceAlpha (1, 0));
			emitterLifeForce.AddInfluence (new InfluenceSize (new Vec2f(8), new Vec2f(20)));
		}
		public MedAura MedAura{
			get{ 
				return medAura;
			}
		}

		public float MoveSpeed {
			get {
				return moveSpeed;
			}
		}

		/// <summary>
		/// Capped at MAX_MOVE_SPEED, so 4.2 + 0.5 gives 4.4, not 4.7.
		/// </summary>
		public void AddToMoveSpeed(float value){
			moveSpeed = Math.Min (this.moveSpeed + value, MAX_MOVE_SPEED);
		}
		/// <summary>
		/// Capped at maxhealth, so 95 + 20 gives 100.
		/// </summary>
		public void AddToHealth(int value){
			health = Math.Min (this.health + value, maxhealth);
		}
		/// <summary>
		/// Called once per Update, so speed drops by 0.001 each frame while it is above
		/// MIN_MOVE_SPEED. The check comes before the subtraction, so 3.0005 becomes 2.9995.
		/// </summary>
		public void UpdateMoveSpeed(){
			if (moveSpeed > MIN_MOVE_SPEED) {
				moveSpeed -= 0.001f;
			}
		}

		public Dictionary<int, Animation> Animations {
			get {
				return animations;
			}
			set {
				animations = value;
			}
		}

		public Vector2 Position {
			get {
				return position;
			}
			set {
				position = value;
			}
		}
		public Vector2 ScreenPosition{
			get{
				// Converts world position to screen space. With scale 2 and offset (10,0), the
				// world point (5,5) maps to (20,10).
				return position * BTZ._SCALE + BTZ._OFFSET;
			}
		}

		public float Rotation {
			get {
				return rotation;
			}
			set {
				rotation = value;
			}
		}

		public Rectangle HitRectRef {
			get {
				return hitRectRef;
			}
			set {
				hitRectRef = value;
			}
		}
		/// <summary>
		/// Recomputed on every read from the reference size scaled by BTZ._SCALE and centered on
		/// the screen position. At scale 1 with the 60x60 reference at screen (100,100), it spans
		/// 70 to 130 on each axis.
		/// </summary>
		public Rectangle HitRect {
			get {
				hitRect.Width = (int) (hitRectRef.Width * BTZ._SCALE);
				hitRect.Height = (int) (hitRectRef.Height * BTZ._SCALE);
				hitRect.X = (int) (ScreenPosition.X - hitRect.Width / 2f);
				hitRect.Y = (int) (ScreenPosition.Y - hitRect.Height / 2f);
				return hitRect;
			}
		}

		public int Index {
			get {
				return index;
			}
			set {
				index = value;
			}
		}

		public string PlayerName {
			get {
				return playerName;
			}
			set {
				playerName = value;
			}
		}

		public bool IsAlive {
			get {
				return isAlive;
			}
			set {
				isAlive = value;
			}
		}

		public bool IsControllingPlayer {
			get {
				return isControllingPlayer;
			}
		}

		public Texture2D Light {
			get {
				return light;
			}
			set {
				light = value;
			}
		}

		public Vector2 LightOrigin {
			get {
				return lightOrigin;
			}

			set {
				lightOrigin = value;
			}
		}

		public bool HasMedPack {
			get {
				return hasMedPack;
			}
			set {
				hasMedPack = value;
			}
		}
		public List<ScoreMarker> ScoreMarkers{
			get{ 
				return scoreMarkers;
			}
			set{
				scoreMarkers = value;
			}
		}
		/// <summary>
		/// TryGetValue leaves retGun null when currentGunId has no entry, so callers get null
		/// rather than an exception.
		/// </summary>
		public Gun CurrentGun{
			get{ 
				Gun retGun;
				availableGuns.TryGetValue (currentGunId, out retGun);
				return retGun;
			}
		}
		/// <summary>
		/// Treats gun ids as running from 0 to Count - 1 and recurses past guns without ammo.
		/// Stepping past the last id wraps to 0 without checking the ammo of gun 0.
		/// </summary>
		public void nextGun(){
			currentGunId++;
			if (currentGunId < availableGuns.Count) {
				if (!CurrentGun.HasAmmo) {
					nextGun ();
				}
			} else {
				currentGunId = 0;
			}
		}
		/// <summary>
		/// Steps back past guns without ammo. Going below 0 wraps to the last id, and the search
		/// continues from there.
		/// </summary>
		public void previousGun(){
			currentGunId--;
			if (currentGunId > -1) {
				if (!CurrentGun.HasAmmo) {
					previousGun ();
				}
			} else {
				currentGunId = (availableGuns.Count - 1);
				if (!CurrentGun.HasAmmo) {
					previousGun ();
				}
			}
		}
		/// <summary>
		/// A med pack picked up while one is already held is used at once, and otherwise it is
		/// stored. Any other item type is cast to a gun id, which selects that gun and adds the
		/// item's ammo capped at MAX_AMMO, so 90 + 25 gives 99.
		/// </summary>
		public void ItemAquired(PlayerItem item, List<Enemy> enemies){
			item.aquiredEvent ();
			if (item.PlayerItemType == PlayerItemType.MedPack) {
				if (hasMedPack) {
					ActivateMedPack (enemies);
				} else {
					hasMedPack = true;
				}
			} else {
				currentGunId = (int)item.PlayerItemType;
				nextAmmoCount = CurrentGun.AmmoCount + item.AmmoCount;
				CurrentGun.AmmoCount = Math.Min(nextAmmoCount, MAX_AMMO);
			}
		}

		public Dictionary<int, Gun> AvailableGuns {
			get {
				return availableGuns;
			}
			set {
				availableGuns = value;
			}
		}

		public PlayerAnimationType CurrentAnimation {
			get {
				return currentAnimation;
			}
			set {
				currentAnimation = value;
			}
		}

		public PlayerControl PlayerControl {
			get {
				return playerControl;
			}
			set {
				playerControl = value;
			}
		}

		public List<Projectile> ProjectileList {
			get {
				return projectileList;
			}
			set {
				projectileList = value;
			}
		}

		public Color AuraColor {
			get {
				return auraColor;
			}
			set {
				auraColor = value;
			}
		}

		public int Kills {
			get {
				return kills;
			}
		}
		public void AddKill(){
			kills++;
		}

		public int MaxHealth {
			get {
				return maxhealth;
			}
		}

		public float Health {
			get {
				return health;
			}

			// Negative values are stored as 0, so setting -15 stores 0. Hit writes the field
			// directly, so this clamp does not apply there.
			set {
				health = value;
				health = (health < 0)?0:health;
			}
		}

		public int Score {
			get {
				return score;
			}

			set {
				score = value;
			}
		}

		public Tween ScoreDrawTween {
			get {
				return scoreDrawTween;
			}

			set {
				scoreDrawTween = value;
			}
		}
		/// <summary>
		/// Restores full health and spawns the revive burst. Clearing CAN_HIT and the counter then
		/// starts a fresh invulnerability window.
		/// </summary>
		public void Revive(){
			health = maxhealth;
			createReviveExplosion ();
			HIT_DELAY_COUNT = 0;
			CAN_HIT = false;
		}
		/// <summary>
		/// Rebuilds per-round state, including new guns, a new med aura and a new score marker
		/// pool. The position is read from BTZ.playerStartPositions at Index, so Index must be set
		/// before this runs.
		/// </summary>
		public void Reset(){
			kills = 0;
			playerName = "";
			health = maxhealth;
			hasMedPack = true;
			availableGuns = GunHelper.createGuns();
			score = 0;
			medAura = new MedAura ();
			position = BTZ.playerStartPositions [index];
			hitTween.Reset ();
			CAN_HIT = true;
			HIT_DELAY_COUNT = 0;
			scoreMarkerPool = new Pool<ScoreMarker> (new ScoreMarker[128], BTZ.CreateScoreMarker);
			projectileList.Clear ();
			// Runs after createGuns so the new guns get the default selection and 25 rounds each.
			ResetGuns ();
		}
		public void ResetGuns(){
			currentGunId = GunHelper.DEFAULT_GUN_INDEX;
			foreach (Gun g in availableGuns.Values) {
				g.AmmoCount = 25;
			}
		}

		/// <summary>
		/// Does nothing while the invulnerability window is open. Otherwise it restarts the flash
		/// tween, subtracts the enemy's damage and opens a new window. The pad vibrates only if
		/// health stays above 0.
		/// </summary>
		public void Hit(Enemy e){
			if (CAN_HIT) {
				hitTween.Reset ();
				health -= e.Damage;
				CAN_HIT = false;
				HIT_DELAY_COUNT = 0;
				if (health > 0)
					InputManagerMulti.setVibration (0, 1, 240, index);
			}
		}
		

		public void Update (GameTime gameTime, List<Enemy> enemies, Cache cache)
		{

			UpdateMoveSpeed ();
			medAura.Update (gameTime, ScreenPosition);

			// The hit color cycles only while hitTween runs. Alpha 128 makes the overlay half
			// transparent in Draw.
			if (!hitTween.IsComplete ()) {
				colorUtil.Update (gameTime);
				hitTween.Update (gameTime);
				hitColor = colorUtil.CurrentColor;
				hitColor.A = 128;
			}


			// At 16 ms per frame the counter first exceeds 800 on the 51st frame, when hits are
			// allowed again.
			if (!CAN_HIT) {
				HIT_DELAY_COUNT += gameTime.ElapsedGameTime.Milliseconds;
				if (HIT_DELAY_COUNT > HIT_DELAY) {
					HIT_DELAY_COUNT = 0;
					CAN_HIT = true;
				}
			}

			// Finished projectiles are collected first and removed afterwards, so the list is not
			// changed while it is being indexed.
			projectileListToRemove.Clear ();

			for (int i = 0; i < ProjectileList.Count; i++) { 
				ProjectileList[i].Update (gameTime);
				if (ProjectileList [i].IsCompleted) {
					projectileListToRemove.Add (ProjectileList[i]);
				}
			}

			for (int i = 0; i < projectileListToRemove.Count; i++) { 
				// Reset runs before the free, so a reused projectile starts clean. A projectile
				// with IgnorePool set, such as ParticleSplash, is only dropped from the list.
				projectileListToRemove [i].Reset ();
				if (!projectileListToRemove [i].IgnorePool)
					ProjectilePool [projectileListToRemove [i].Id].free (projectileListToRemove [i]);
				ProjectileList.Remove (projectileListToRemove[i]);
			}

			animations [(int)currentAnimation].Update (gameTime);
			// Input is read only while alive, and a downed player is held on the idle animation.
			if (health > 0) {
				playerControl.HandleInput (gameTime);
			}else {
				currentAnimation = PlayerAnimationType.Idle;
			}
			// The Y button uses a held med pack even while alive. This path clears hasMedPack
			// itself, because ActivateMedPack does not.
			if (InputManagerMulti.IsGamePadYTriggered(Index)) {
				if (hasMedPack) {
					hasMedPack = false;
					ActivateMedPack (enemies);
				}
			}
			CurrentGun.Update (gameTime);

			scoreDrawTween.Update (gameTime);
			UpdateScoreMarkers (gameTime);

			// The particle entities take elapsed time in seconds.
			entities.Update (gameTime.ElapsedGameTime.Milliseconds*0.001f);
		}
		/// <summary>
		/// Revives every local player, not only this one, and calls Hit(100) on each enemy.
		/// </summary>
		public void ActivateMedPack(List<Enemy> enemies){
			medAura.Activated();
			for (int i = 0; i < BTZ.localPlayers.Count; i++) {
				BTZ.localPlayers [i].Revive();
			}
			for (int i = 0; i < enemies.Count; i++) {
				enemies [i].Hit(100);
			}
		}
		/// <summary>
		/// Completed markers go back to the pool inside the loop but leave the list only
		/// afterwards, because a foreach cannot remove from the list it is enumerating.
		/// </summary>
		private void UpdateScoreMarkers(GameTime gameTime){
			scoreMarkersToRemove.Clear ();
			foreach (ScoreMarker scoreMarker in scoreMarkers) 
			{ 
				scoreMarker.Update (gameTime);
				if (scoreMarker.IsCompleted ()) {
					scoreMarkerPool.free (scoreMarker);
					scoreMarkersToRemove.Add (scoreMarker);
				}
			}
			foreach (ScoreMarker scoreMarker in scoreMarkersToRemove) 
			{ 
				scoreMarkers.Remove (scoreMarker);
			}
		}
		/// <summary>
		/// Draws the light twice: first one scale step larger tinted with the aura color, then at
		/// normal scale in white. After that it draws the aura, the projectiles and the first
		/// particle effect onto the light map.
		/// </summary>
		public void DrawToLightMap (SpriteBatch spriteBatch)
		{
			spriteBatch.Draw(light, ScreenPosition, null, auraColor, rotation, lightOrigin,  BTZ._SCALE + 1, SpriteEffects.None, 1f);
			spriteBatch.Draw(light, ScreenPosition, null, Color.White, rotation, lightOrigin,  BTZ._SCALE, SpriteEffects.None, 1f);
			
			medAura.DrawToLightMap (spriteBatch);
			for (int i = 0; i < projectileList.Count; i++) {
				projectileList[i].DrawToLightMap (spriteBatch);
			}

			if (entities.Size > 0) {
				AxeHelper.DrawLightParticles ((ParticleEffect)entities[0], spriteBatch);
			}
		
		}
		/// <summary>
		/// The caller must begin the batch before this runs. The first draws go into that batch,
		/// and the method then restarts it for additive projectiles, sorted score markers and
		/// additive particles.
		/// </summary>
		public void Draw (GameTime gameTime, SpriteBatch spriteBatch)
		{
			Animation animation = animations [(int)currentAnimation];
			if (health > 0) {
				spriteBatch.Draw (animation.AnimationTexture, ScreenPosition, animation.ClipRectangle, Color.White, rotation, animation.Origin, BTZ._SCALE, SpriteEffects.None, 1);
				// While the invulnerability window is open, a second pass overlays the cycling hit
				// color.
				if (!CAN_HIT) {
					spriteBatch.Draw (animation.AnimationTexture, ScreenPosition, animation.ClipRectangle, hitColor, rotation, animation.Origin, BTZ._SCALE, SpriteEffects.None, 1);
				}
				CurrentGun.DrawMuzzleBlast (spriteBatch, this);
			}else {
				// A downed player is drawn in black under the DEFACED label, with the med-pack
				// prompt below it when a pack is held.
				spriteBatch.Draw (animation.AnimationTexture, ScreenPosition, animation.ClipRectangle, Color.Black, rotation, animation.Origin, BTZ._SCALE, SpriteEffects.None, 1);
				Fonts.DrawCenteredTextOutline (spriteBatch, Fonts.Fixedsys24, defaced, this.ScreenPosition, Color.Black, 0.7f, 1f);
				Fonts.DrawCenteredText (spriteBatch, Fonts.Fixedsys24, defaced, this.ScreenPosition, Color.White, 0.7f);
				if (hasMedPack) {
					Fonts.DrawCenteredTextOutline (spriteBatch, Fonts.Fixedsys18, pressY, this.ScreenPosition+ pressYTxtPosOffset, Color.Black, 0.8f, 1f);
					Fonts.DrawCenteredText (spriteBatch, Fonts.Fixedsys18, pressY, this.ScreenPosition + pressYTxtPosOffset, Color.White, 0.8f);
				}
			}
			spriteBatch.End ();
			spriteBatch.Begin (SpriteSortMode.Immediate, BlendState.Additive, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise); 
			for (int i = 0; i < projectileList.Count; i++) {
				projectileList[i].Draw (spriteBatch);
			}

			spriteBatch.End ();

			spriteBatch.Begin (SpriteSortMode.BackToFront, BlendState.NonPremultiplied);
			foreach (ScoreMarker scoreMarker in scoreMarkers) {
				scoreMarker.Draw (gameTime, spriteBatch);
			}
			spriteBatch.End ();

			// This default batch is left open for the caller to end.
			spriteBatch.Begin ();
			// Switches to additive blending only when a revive effect exists, then reopens a
			// default batch.
			if (entities.Size > 0) {
				spriteBatch.End ();
				spriteBatch.Begin (SpriteSortMode.Immediate, BlendState.Additive, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise); 
				AxeHelper.DrawParticles ((ParticleEffect)entities[0], spriteBatch);
				spriteBatch.End ();
				spriteBatch.Begin ();
			}
		}
		/// <summary>
		/// The emitter is placed at the world position, not the screen position, before it creates
		/// one burst into entities.
		/// </summary>
		private void createReviveExplosion(){
			emitterLifeForce.Offset = new Range<Vector2>(new Vec2f(Position.X, Position.Y));
			entities.Add(emitterLifeForce.Create());
		}
	}
}
