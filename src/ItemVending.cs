/*
 * Drops pickups onto the play field on random timers. Update is called each frame with the game's
 * live lists and adds elapsed time to two separate counters. When a counter passes its interval,
 * Update draws a new random interval and, if the list is under its cap, adds one bath salt or a
 * batch of player items through Drop. Drop asks DropItem for each item, DropItem picks a type
 * weighted by player count, and createItem fills in texture and ammo. playerCountIndex, set in the
 * constructor, picks the entry in both itemRateRanges and medPackThresholds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using axe = com.dreamwagon.axe;
using Microsoft.Xna.Framework;


namespace BTZ {
	public class ItemVending {
		public const int MAX_ITEM_UNITS_ON_SCREEN = 10;
		public const int MAX_BATH_SALTS_ON_SCREEN = 16;

		private int playerCountIndex;
		private int dropCount;

		private float TIME_PER_BS_DISTRO = 5000; // 5 seconds
		private float TIME_BS_COUNTER = 0;

		private float TIME_PER_AMMO_DISTRO = 5000; // 5 seconds
		private float TIME_AMMO_COUNTER = 0;

		/// <summary>
		/// One entry per player count, indexed by playerCountIndex.
		/// </summary>
		private axe.Rangei[] itemRateRanges = new axe.Rangei[ 4 ];

		/// <summary>
		/// A roll of 0 to 99 above this value gives a med pack. With one player, rolls 78 to 99
		/// win, 22 in 100; with four players, rolls 89 to 99 win, 11 in 100.
		/// </summary>
		private int[] medPackThresholds = new int[] { 77, 82, 85, 88 };
		private int itemDropId = 0;
		private static Random rnd = new Random();

		/// <summary>
		/// playerCount must be 1 to 4. Any other value puts playerCountIndex outside the
		/// four-element arrays, and Drop or DropItem then throws IndexOutOfRangeException.
		/// </summary>
		public ItemVending( int playerCount ) {
			playerCountIndex = playerCount - 1;
			itemRateRanges[ 0 ] = new axe.Rangei( 1, 3 );
			itemRateRanges[ 1 ] = new axe.Rangei( 1, 3 );
			itemRateRanges[ 2 ] = new axe.Rangei( 1, 4 );
			itemRateRanges[ 3 ] = new axe.Rangei( 1, 5 );
		}

		public void Update( GameTime gameTime, List<BathSalt> bathSalts, List<PlayerItem> playerItems ) {
			TIME_BS_COUNTER += gameTime.ElapsedGameTime.Milliseconds;
			TIME_AMMO_COUNTER += gameTime.ElapsedGameTime.Milliseconds;

			if( TIME_BS_COUNTER > TIME_PER_BS_DISTRO ) {
				// Random.Next excludes its upper bound, so the next interval runs from 2000 to
				// 10999 ms. The counter resets even when the cap blocks the drop, so a skipped
				// drop waits out a whole new interval.
				TIME_PER_BS_DISTRO = rnd.Next( 2000, 11000 );
				TIME_BS_COUNTER = 0;
				
				if( bathSalts.Count < MAX_BATH_SALTS_ON_SCREEN ) {
					// The drop type is 0 to 3, and the position is drawn inside
					// Leveler.bathSaltBoundRect.
					int dropType = rnd.Next( 0, 4 );
					BathSalt bathSalt = new BathSalt( dropType );
					bathSalt.Position = new Vector2( rnd.Next( Leveler.bathSaltBoundRect.Left, Leveler.bathSaltBoundRect.Right ), rnd.Next( Leveler.bathSaltBoundRect.Top, Leveler.bathSaltBoundRect.Bottom ) );
					bathSalt.Texture = BTZ.bathSaltTexture;
					bathSalt.AuraTexture = BTZ.bathSaltAuraTexture;
					bathSalt.HitRectRef = new Rectangle( 0, 0, bathSalt.Texture.Width, bathSalt.Texture.Height );
					bathSalt.Origin = BTZ.bathSaltOrigin;
					bathSalts.Add(bathSalt );
				}
			}

			if( TIME_AMMO_COUNTER > TIME_PER_AMMO_DISTRO ) {
				// The next ammo interval is 4000 to 13999 ms. The item cap is tested once per
				// batch, not once per item.
				TIME_PER_AMMO_DISTRO = rnd.Next( 4000, 14000 );
				TIME_AMMO_COUNTER = 0;

				if( playerItems.Count < MAX_ITEM_UNITS_ON_SCREEN ) {
					Drop( playerItems );
				}
			}
		}

		public void Drop( List<PlayerItem> playerItems ) {
			// Random.Next's upper bound is exclusive, so the count runs from Min up to Max minus
			// one. Item positions fall in x 120 to 1799 and y 100 to 999.
			dropCount = rnd.Next( itemRateRanges[ playerCountIndex ].Min, itemRateRanges[ playerCountIndex ].Max );

			for( int i =0; i< dropCount; i++ ) {
				PlayerItem playerItem = DropItem();
				playerItem.Position = new Vector2( rnd.Next( 120, 1800 ), rnd.Next( 100, 1000 ) );
				playerItems.Add( playerItem );
			}
		}

		public PlayerItem DropItem() {
			itemDropId = rnd.Next( 0 , 100 );
			PlayerItem playerItem = new PlayerItem();

			if( itemDropId > medPackThresholds[playerCountIndex] ) {
				playerItem.PlayerItemType = PlayerItemType.MedPack;
			} else {
				// Rolls that miss the med pack cast a value from 1 to 5 to PlayerItemType. A value
				// with no case in createItem gets the default shotgun texture.
				itemDropId = rnd.Next( 1, 6 );
				playerItem.PlayerItemType = (PlayerItemType)itemDropId;
			}
			createItem( playerItem );
			return playerItem;
		}

		public void createItem( PlayerItem item ) {
			switch( item.PlayerItemType) {
				case PlayerItemType.ShotGun:
					item.Texture = BTZ.shotGunTexture;
					item.AmmoCount = 20;
					break;
				case PlayerItemType.Fire:
					item.Texture = BTZ.fireGunTexture;
					item.AmmoCount = 33;
					break;
				case PlayerItemType.Grenade:
					item.Texture = BTZ.grenadeTexture;
					item.AmmoCount = 15;
					break;
				case PlayerItemType.ParticleBlast:
					item.Texture = BTZ.particleBlastTexture;
					item.AmmoCount = 25;
					break;
				case PlayerItemType.ChainGun:
					item.Texture = BTZ.chainGunTexture;
					item.AmmoCount = 35;
					break;
				// Med packs get a texture but no AmmoCount.
				case PlayerItemType.MedPack:
					item.Texture = BTZ.medPackTexture;
					break;
				default:
					item.Texture = BTZ.shotGunTexture;
					break;
			}
		}
	}
}
