/*
 * Declares the game's sound assets as static fields, along with the groupings the audio code plays
 * them through. Each Audio takes a content path and a number. Single sounds are collected into
 * AudioContext sets (music, menu, gun shots, player) and into AudioQueue sets for the zombie sound
 * variants. Enemies such as SkeletonBoss call GetAudio on a queue and pass the result, with the
 * Zombie channel value, to AudioManager.Play. Static initializers run in textual order, so every
 * Audio must be declared above any context or queue that lists it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using com.dreamwagon.axe;

namespace BTZ {
	class BathSaltZombiesAudio {

		/// <summary>
		/// Each value is a distinct power of two (1, 2, 4, 8), so each sets its own bit and values
		/// can be ORed together, e.g. Zombie | Music = 9.
		/// </summary>
		public const int Zombie = 1,
						 Player = 2,
						 Menu   = 4,
						 Music  = 8;

		//Loop contexts.
		public static readonly Audio StrikeTheStars = new Audio("Music\\DeltaTunes-StriketheStars", 25000),
									 Remembrance = new Audio("Music\\DeltaTunes-Remembrance", 25000),
									 Loop1 = new Audio("Music\\DeltaTunes-T2DLOOP", 25000), 
									 Loop2 = new Audio("Music\\DeltaTunes-PlagueLoop", 25000);
								
					 
		/// <summary>
		/// Gun sound effects, grouped below into ContextGunShots.
		/// </summary>
		public static readonly Audio BasicGunShot = new Audio("SoundEffects\\Guns\\BasicGunShot", 519),
									 ParticleShot = new Audio("SoundEffects\\Guns\\Particle", 819),
									 FireShot = new Audio("SoundEffects\\Guns\\Fire", 1219),
									 ChainShot = new Audio("SoundEffects\\Guns\\ChainShot", 419),
									 Grenade = new Audio("SoundEffects\\Guns\\Grenade", 1219),
									 Explosion = new Audio("SoundEffects\\Guns\\Explosion", 800),
									 Shotgun = new Audio("SoundEffects\\Guns\\Shotgun", 700);

		/// <summary>
		/// Death sounds; SkeletonBoss.Killed draws one from ZombieEtherQueue.
		/// </summary>
		public static readonly Audio Ether0 = new Audio("SoundEffects\\Zombie\\Ether0", 1419),
									 Ether1 = new Audio("SoundEffects\\Zombie\\Ether1", 1419),
									 Ether2 = new Audio("SoundEffects\\Zombie\\Ether2", 1419),
									 Ether3 = new Audio("SoundEffects\\Zombie\\Ether3", 1419);
					   
		/// <summary>
		/// Grunt variants feeding ZombieGruntQueue, which SkeletonBoss samples at random intervals.
		/// </summary>
		public static readonly Audio Grunt0 = new Audio("SoundEffects\\Zombie\\Grunt0", 1419),
									 Grunt1 = new Audio("SoundEffects\\Zombie\\Grunt1", 1419),
									 Grunt2 = new Audio("SoundEffects\\Zombie\\Grunt2", 1419),
									 Grunt3 = new Audio("SoundEffects\\Zombie\\Grunt3", 1419),
									 Grunt4 = new Audio("SoundEffects\\Zombie\\Grunt4", 1419),
									 Grunt5 = new Audio("SoundEffects\\Zombie\\Grunt5", 1419),
									 Grunt6 = new Audio("SoundEffects\\Zombie\\Grunt6", 1419),
									 Grunt7 = new Audio("SoundEffects\\Zombie\\Grunt7", 1419),
									 Grunt8 = new Audio("SoundEffects\\Zombie\\Grunt8", 1419),
									 Grunt9 = new Audio("SoundEffects\\Zombie\\Grunt9", 1419);

		public static readonly Audio AquiredSalt1 = new Audio("SoundEffects\\Zombie\\AquiredSalt1", 1119),
									 AquiredSalt2 = new Audio("SoundEffects\\Zombie\\AquiredSalt2", 1119),
									 AquiredSalt3 = new Audio("SoundEffects\\Zombie\\AquiredSalt3", 1119),
									 AquiredSalt4 = new Audio("SoundEffects\\Zombie\\AquiredSalt4", 1119);

		
		public static readonly Audio ItemAquired = new Audio("SoundEffects\\ItemAquired", 500),
								  MenuMove = new Audio("SoundEffects\\MenuMove", 500),
								  AquiredSalt = new Audio("SoundEffects\\Aquired", 1419);

		/// <summary>
		/// These contexts read the Audio fields above while the class initializes; placed above
		/// those declarations, they would receive nulls.
		/// </summary>
		public static readonly AudioContext ContextMusic = new AudioContext( StrikeTheStars, Remembrance, Loop1, Loop2 ),
								ContextMenu = new AudioContext( MenuMove ),
								ContextGunShots = new AudioContext( BasicGunShot, ParticleShot, FireShot, ChainShot, Grenade, Explosion, Shotgun ),
								ContextPlayer = new AudioContext( AquiredSalt , ItemAquired );


		//Queue contexts
		public static readonly AudioQueue ZombieEtherQueue = new AudioQueue(Ether0, Ether1,Ether2, Ether3),
									       ZombieGruntQueue = new AudioQueue(Grunt0,Grunt1,Grunt2,Grunt3,Grunt4,Grunt5,Grunt6,Grunt7,Grunt8,Grunt9),
									       ZombieAquiredSaltQueue = new AudioQueue(AquiredSalt1,AquiredSalt2,AquiredSalt3,AquiredSalt4);

		//Merged context for large sound contexts.
		public static readonly AudioContext ContextZombie = new AudioContext(Grunt0, ZombieGruntQueue, ZombieEtherQueue, ZombieAquiredSaltQueue );
	}
}
