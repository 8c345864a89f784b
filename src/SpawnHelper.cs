/*
 * Builds the enemy spawn list for a level. CreateSpawnsForLevel routes by player count to one of
 * four hand-written tables, each a switch on level that adds prebuilt Spawn fields to a new list.
 * The Spawn fields are created once per SpawnHelper and reused by every table and every call, so
 * one field can appear in many levels and more than once in a single list. Only the five boss
 * fields get SpawnOnce set, in the constructor, before any table can be built.
 */
using System.Collections.Generic;



namespace BTZ {
	public class SpawnHelper {

		/// <summary>
		/// The first constructor argument matches the number in each field name (1, 2, 4, 6, 10,
		/// 12). The second argument is shared by every field of one family; it is 0 for these basic
		/// fields.
		/// </summary>
		private Spawn basicSpawn = new Spawn( 1, 0 );
		private Spawn basicSpawnTwo = new Spawn(2, 0 );
		private Spawn basicSpawnFour = new Spawn(4, 0);
		private Spawn basicSpawnSix = new Spawn(6, 0);
		private Spawn basicSpawnTen = new Spawn(10, 0 );
		private Spawn basicSpawnTwelve = new Spawn(12, 0 );
		
		/// <summary>
		/// The large family shares second argument 1, with first arguments 1, 2, 4, 6 and 10.
		/// </summary>
		private Spawn largeSpawn = new Spawn(1, 1 );
		private Spawn largeSpawnTwo = new Spawn( 2, 1 );
		private Spawn largeSpawnFour = new Spawn( 4, 1 );
		private Spawn largeSpawnSix = new Spawn(6, 1 );
		private Spawn largeSpawnTen = new Spawn(10, 1 );

		/// <summary>
		/// Skeleton fields use second argument 2 and female skeleton fields use 3, each with Two
		/// and Four versions.
		/// </summary>
		private Spawn skeletonSpawnTwo = new Spawn(2, 2);
		private Spawn femaleSkeletonSpawnTwo = new Spawn(2, 3);
		private Spawn skeletonSpawnFour = new Spawn(4, 2);
		private Spawn femaleSkeletonSpawnFour = new Spawn(4, 3);

		/// <summary>
		/// Punk fields use 4 and female punk fields use 6. The yellow and pink pair below use 5 and
		/// 7.
		/// </summary>
		private Spawn punkSpawnTwo = new Spawn(2, 4);
		private Spawn femalePunkSpawnTwo = new Spawn( 2, 6 );
		private Spawn punkSpawnFour = new Spawn(4, 4);
		private Spawn femalePunkSpawnFour = new Spawn(4, 6);

		private Spawn punkYellowSpawnTwo = new Spawn(2, 5);
		private Spawn femalePunkPinkSpawnTwo = new Spawn( 2, 7 );
		private Spawn punkYellowSpawnFour = new Spawn(4, 5);
		private Spawn femalePunkPinkSpawnFour = new Spawn(4, 7);

		/// <summary>
		/// The four raver families take second arguments 8 to 11, each with a Two and a Four field.
		/// </summary>
		private Spawn raver1SpawnTwo = new Spawn(2, 8);
		private Spawn raver2SpawnTwo = new Spawn(2, 9);
		private Spawn raver3SpawnTwo = new Spawn(2, 10);
		private Spawn raver4SpawnTwo = new Spawn(2, 11);
		private Spawn raver1SpawnFour = new Spawn( 4, 8 );
		private Spawn raver2SpawnFour = new Spawn( 4, 9 );
		private Spawn raver3SpawnFour = new Spawn( 4, 10 );
		private Spawn raver4SpawnFour = new Spawn( 4, 11 );

		/// <summary>
		/// The two business zombie families use 12 and 13.
		/// </summary>
		private Spawn businessZombieSpawnTwo = new Spawn(2, 12);
		private Spawn businessZombie2SpawnTwo = new Spawn(2, 13);
		private Spawn businessZombieSpawnFour = new Spawn( 4, 12 );
		private Spawn businessZombie2SpawnFour = new Spawn( 4, 13 );

		/// <summary>
		/// Each boss has first argument 1 and its own second argument from 14 to 18. No other field
		/// shares these values.
		/// </summary>
		private Spawn boss1Spawn = new Spawn(1, 14);
		private Spawn skeletonBossSpawn = new Spawn(1, 15);
		private Spawn raveBossSpawn = new Spawn(1, 16);
		private Spawn footballBossSpawn = new Spawn(1, 17);
		private Spawn superEvilBossSpawn = new Spawn(1, 18);

		/// <summary>
		/// Only these five fields are set to SpawnOnce. Every other field keeps whatever the Spawn
		/// constructor gave it.
		/// </summary>
		public SpawnHelper() {
			boss1Spawn.SpawnOnce = true;
			skeletonBossSpawn.SpawnOnce = true;
			raveBossSpawn.SpawnOnce = true;
			footballBossSpawn.SpawnOnce = true;
			superEvilBossSpawn.SpawnOnce = true;
		}

		/// <summary>
		/// playerCount 1 to 4 selects a table. Any other value, including 0 or a negative, falls
		/// back to the one-player table instead of throwing.
		/// </summary>
		public List<Spawn> CreateSpawnsForLevel( int level, int playerCount ) {

			switch (playerCount) {
				case 1:
					return CreateLevelOnePlayer( level );
				case 2:
					return CreateLevelTwoPlayer( level );
				case 3:
					return CreateLevelThreePlayer( level );
				case 4:
					return CreateLevelFourPlayer( level );
				default:
					return CreateLevelOnePlayer( level );
			}
		}

		/// <summary>
		/// The one-player table covers levels 0 to 26. Boss fields appear at levels 7, 11, 15, 19
		/// and 23, each alongside ordinary spawns.
		/// </summary>
		public List<Spawn> CreateLevelOnePlayer( int level ) {
			List<Spawn> spawns = new List<Spawn>();
		
			switch( level ) {
				// Level 0 adds only basicSpawn, whose first argument is 1, the smallest in the
				// class.
				case 0:
					spawns.Add( basicSpawn );
					break;
				case 1:
					spawns.Add( basicSpawn );
					spawns.Add( largeSpawn );
					break;
				// Basic level, two large zombies
				case 2:
					spawns.Add( basicSpawnTwo );
					spawns.Add( largeSpawnTwo );
					break;
				case 3:
					spawns.Add( basicSpawnFour );
					spawns.Add( largeSpawnTwo );
					break;
				case 4:
					spawns.Add( basicSpawnFour );
					spawns.Add( basicSpawn );
					spawns.Add( largeSpawnTwo );
					spawns.Add( punkSpawnTwo );
					break;
				case 5:
					spawns.Add( punkSpawnTwo );
					spawns.Add( femalePunkSpawnTwo );
					spawns.Add( largeSpawnTwo );
					spawns.Add( basicSpawnTwo );
					break;
				case 6:
					spawns.Add( femalePunkPinkSpawnTwo );
					spawns.Add( femalePunkSpawnTwo );
					spawns.Add( punkSpawnTwo );
					spawns.Add( basicSpawnTwo );
					break;
				// Boss 1, go easy
				case 7:
					// boss1Spawn is the only SpawnOnce entry in this list; the other three fields
					// are ordinary.
					spawns.Add( boss1Spawn );
					spawns.Add( punkSpawnTwo );
					spawns.Add( femalePunkPinkSpawnTwo );
					spawns.Add( basicSpawnTwo );
					break;
				// Skeletons
				case 8:
					// Level 8 uses only skeleton families: first arguments 4 and 2, six in total.
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnTwo );
					break;
				case 9:
					spawns.Add( skeletonSpawnTwo );
					spawns.Add( femaleSkeletonSpawnTwo );
					spawns.Add( basicSpawnTwo );
					spawns.Add( largeSpawnTwo );
					break;
				case 10:
					spawns.Add( businessZombieSpawnTwo );
					spawns.Add( businessZombie2SpawnTwo );
					spawns.Add( skeletonSpawnFour);
					break;
				// skeleton boss
				case 11:
					spawns.Add( skeletonBossSpawn );
					spawns.Add( skeletonSpawnTwo );
					spawns.Add( femaleSkeletonSpawnTwo );
					break;
				case 12:
					spawns.Add( businessZombie2SpawnTwo );
					spawns.Add( raver1SpawnTwo );
					spawns.Add( raver3SpawnTwo );
					spawns.Add( largeSpawnTwo );
					break;
				// RAVE UP
				case 13:
					spawns.Add( raver1SpawnFour );
					spawns.Add( raver2SpawnTwo );
					spawns.Add( raver4SpawnTwo );
					break;
				case 14:
					spawns.Add( raver2SpawnTwo );
					spawns.Add( skeletonSpawnFour );
					spawns.Add( raver4SpawnTwo );
					break;
				// RAVE Boss
				case 15:
					spawns.Add( raveBossSpawn );
					spawns.Add( raver1SpawnTwo );
					spawns.Add( raver3SpawnTwo );
					break;
				case 16:
					spawns.Add( skeletonSpawnTwo );
					spawns.Add( basicSpawnTwo );
					spawns.Add( raver3SpawnTwo );
					spawns.Add( businessZombie2SpawnFour );
					break;
				case 17:
					spawns.Add( skeletonSpawnTwo );
					// Level 17 is the first one-player level to use basicSpawnTwelve.
					spawns.Add( basicSpawnTwelve );
					spawns.Add( largeSpawnTwo );
					break;
				case 18:
					spawns.Add( largeSpawnFour );
					spawns.Add( skeletonSpawnTwo );
					spawns.Add( femaleSkeletonSpawnFour );
					break;
				case 19:
					spawns.Add( footballBossSpawn );
					spawns.Add( femalePunkPinkSpawnTwo );
					spawns.Add( femalePunkSpawnTwo );
					break;
				case 20:
					// Level 20 is the only place in any table that uses largeSpawnSix.
					spawns.Add( largeSpawnSix );
					spawns.Add( basicSpawnFour );
					break;
				// The trap
				case 21:
					spawns.Add( basicSpawnTwelve );
					spawns.Add( femalePunkSpawnTwo );
					spawns.Add( businessZombie2SpawnFour );
					break;
				case 22:
					spawns.Add( skeletonSpawnTwo );
					spawns.Add( businessZombieSpawnTwo );
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( punkYellowSpawnTwo );
					break;
				// boss 23
				case 23:
					spawns.Add( superEvilBossSpawn );
					spawns.Add( businessZombieSpawnTwo );
					spawns.Add( businessZombie2SpawnFour );
					break;
				case 24:
					spawns.Add( basicSpawnTwo );
					spawns.Add( largeSpawnTwo );
					spawns.Add( businessZombie2SpawnFour );
					break;
				case 25:
					spawns.Add( basicSpawnFour );
					// largeSpawnTen first appears in the one-player table here, at level 25.
					spawns.Add( largeSpawnTen );
					spawns.Add( raver1SpawnTwo );
					spawns.Add( raver2SpawnTwo );
					spawns.Add( businessZombieSpawnFour);
					spawns.Add( businessZombie2SpawnTwo );
					spawns.Add( punkSpawnTwo );
					// raver2SpawnTwo is added a second time, so this ten-entry list holds that
					// field twice.
					spawns.Add( raver2SpawnTwo );
					spawns.Add( femalePunkSpawnTwo );
					spawns.Add( skeletonSpawnTwo );
					break;
				// Endless
				case 26:
					// basicSpawnFour is added twice, so the list has two entries for the same
					// field.
					spawns.Add( basicSpawnFour );
					spawns.Add( basicSpawnFour );
					spawns.Add( largeSpawnFour );
					break;
				// Any level below 0 or above 26 lands here and gets the same pair as this table's
				// level 1.
				default:
					spawns.Add( basicSpawn );
					spawns.Add( largeSpawn );
					break;
			}
			return spawns;
		}

		/// <summary>
		/// The two-player table has the same level numbers and boss levels as the one-player table.
		/// At several levels it swaps in larger fields or adds entries. For example, level 1 uses
		/// largeSpawnTwo instead of largeSpawn, and level 20 uses largeSpawnTen with basicSpawnTwo
		/// instead of largeSpawnSix with basicSpawnFour.
		/// </summary>
		public List<Spawn> CreateLevelTwoPlayer( int level ) {
			List<Spawn> spawns = new List<Spawn>();
		
			switch( level ) {
				case 0:
					spawns.Add( basicSpawn );
					break;
				case 1:
					spawns.Add( basicSpawn );
					spawns.Add( largeSpawnTwo );
					break;
				// Basic level, two large zombies
				case 2:
					spawns.Add( basicSpawnTwo );
					spawns.Add( largeSpawnTwo );
					break;
				case 3:
					spawns.Add( basicSpawnFour );
					spawns.Add( largeSpawnTwo );
					break;
				case 4:
					spawns.Add( basicSpawnFour );
					spawns.Add( basicSpawn );
					spawns.Add( largeSpawnTwo );
					spawns.Add( punkSpawnTwo );
					break;
				case 5:
					spawns.Add( punkSpawnTwo );
					spawns.Add( femalePunkSpawnTwo );
					spawns.Add( largeSpawnTwo );
					spawns.Add( basicSpawnTwo );
					break;
				case 6:
					// Level 6 adds punkYellowSpawnTwo on top of the four one-player entries,
					// making five.
					spawns.Add( femalePunkPinkSpawnTwo );
					spawns.Add( femalePunkSpawnTwo );
					spawns.Add( punkYellowSpawnTwo );
					spawns.Add( punkSpawnTwo );
					spawns.Add( basicSpawnTwo );
					break;
				// Boss 1, go easy
				case 7:
					spawns.Add( boss1Spawn );
					spawns.Add( punkSpawnTwo );
					spawns.Add( femalePunkPinkSpawnTwo );
					spawns.Add( basicSpawnTwo );
					break;
				// Skeletons
				case 8:
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnTwo );
					break;
				case 9:
					spawns.Add( skeletonSpawnTwo );
					spawns.Add( femaleSkeletonSpawnTwo );
					spawns.Add( basicSpawnTwo );
					spawns.Add( largeSpawnTwo );
					break;
				case 10:
					spawns.Add( businessZombieSpawnTwo );
					// Level 10 raises the second business zombie field from Two to Four compared
					// with the one-player level.
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( skeletonSpawnFour);
					break;
				// skeleton boss
				case 11:
					spawns.Add( skeletonBossSpawn );
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnTwo );
					break;
				case 12:
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( raver1SpawnTwo );
					spawns.Add( raver3SpawnTwo );
					spawns.Add( largeSpawnTwo );
					break;
				// RAVE UP
				case 13:
					spawns.Add( raver1SpawnFour );
					spawns.Add( raver2SpawnFour );
					spawns.Add( raver4SpawnTwo );
					break;
				case 14:
					// Level 14 mixes raver2SpawnTwo and raver2SpawnFour, two separate fields of
					// the same family, in one list.
					spawns.Add( raver2SpawnTwo );
					spawns.Add( raver2SpawnFour );
					spawns.Add( skeletonSpawnFour );
					spawns.Add( raver4SpawnFour );
					break;
				// RAVE Boss
				case 15:
					// The rave boss level adds raver4SpawnTwo as a fourth entry, beyond the
					// one-player version.
					spawns.Add( raveBossSpawn );
					spawns.Add( raver1SpawnTwo );
					spawns.Add( raver3SpawnTwo );
					spawns.Add( raver4SpawnTwo );
					break;
				case 16:
					spawns.Add( skeletonSpawnTwo );
					spawns.Add( femaleSkeletonSpawnFour );
					spawns.Add( raver3SpawnTwo );
					spawns.Add( businessZombie2SpawnFour );
					break;
				case 17:
					spawns.Add( skeletonSpawnTwo );
					spawns.Add( femaleSkeletonSpawnTwo );
					spawns.Add( basicSpawnTwelve );
					spawns.Add( largeSpawnTwo );
					break;
				case 18:
					// Level 18 uses largeSpawnTen where the one-player level uses largeSpawnFour.
					spawns.Add( largeSpawnTen );
					spawns.Add( skeletonSpawnTwo );
					spawns.Add( femaleSkeletonSpawnFour );
					break;
				case 19:
					spawns.Add( footballBossSpawn );
					spawns.Add( femalePunkPinkSpawnTwo );
					spawns.Add( femalePunkSpawnTwo );
					break;
				case 20:
					spawns.Add( largeSpawnTen );
					spawns.Add( basicSpawnTwo );
					break;
				// The trap
				case 21:
					spawns.Add( basicSpawnTwelve );
					spawns.Add( femalePunkPinkSpawnTwo );
					spawns.Add( femalePunkSpawnTwo );
					spawns.Add( businessZombie2SpawnFour );
					break;
				case 22:
					spawns.Add( skeletonSpawnTwo );
					spawns.Add( businessZombieSpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( punkYellowSpawnTwo );
					break;
				// boss 23
				case 23:
					spawns.Add( superEvilBossSpawn );
					spawns.Add( businessZombieSpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					break;
				case 24:
					// Level 24 has seven entries here, against three in the one-player table, all
					// built from Two fields.
					spawns.Add( basicSpawnTwo );
					spawns.Add( largeSpawnTwo );
					spawns.Add( raver1SpawnTwo );
					spawns.Add( raver2SpawnTwo );
					spawns.Add( raver3SpawnTwo );
					spawns.Add( businessZombie2SpawnTwo );
					spawns.Add( punkYellowSpawnTwo );
					break;
				case 25:
					spawns.Add( basicSpawnFour );
					spawns.Add( largeSpawnTen );
					spawns.Add( raver1SpawnTwo );
					spawns.Add( raver2SpawnTwo );
					spawns.Add( businessZombieSpawnFour);
					spawns.Add( businessZombie2SpawnTwo );
					spawns.Add( punkSpawnTwo );
					// As in the one-player level 25, raver2SpawnTwo appears twice in this list.
					spawns.Add( raver2SpawnTwo );
					spawns.Add( femalePunkSpawnTwo  );
					spawns.Add( skeletonSpawnTwo );
					break;
				// Endless
				case 26:
					spawns.Add( basicSpawnFour );
					spawns.Add( basicSpawnFour );
					spawns.Add( largeSpawnFour );
					break;
				// Out-of-range levels get basicSpawn and largeSpawn. This differs from this
				// table's level 1, which uses largeSpawnTwo.
				default:
					spawns.Add( basicSpawn );
					spawns.Add( largeSpawn );
					break;
			}
			return spawns;
		}

		/// <summary>
		/// The three-player table starts from basicSpawnTwo at level 0 and mostly uses the Four,
		/// Ten and Twelve fields. It repeats a field within one list to add more of it, as with two
		/// basicSpawnFour entries at level 3.
		/// </summary>
		public List<Spawn> CreateLevelThreePlayer( int level ) {
			List<Spawn> spawns = new List<Spawn>();
		
			switch( level ) {
				case 0:
					spawns.Add( basicSpawnTwo );
					break;
				case 1:
					spawns.Add( basicSpawnTwo );
					spawns.Add( largeSpawnTwo );
					break;
				case 2:
					spawns.Add( basicSpawnFour );
					spawns.Add( largeSpawnFour );
					break;
				case 3:
					spawns.Add( basicSpawnFour );
					spawns.Add( basicSpawnFour );
					spawns.Add( largeSpawnTwo );
					spawns.Add( largeSpawnTwo );
					break;
				case 4:
					spawns.Add( basicSpawnTen );
					spawns.Add( largeSpawnFour );
					spawns.Add( punkSpawnTwo );
					spawns.Add( femalePunkSpawnTwo );
					break;
				case 5:
					spawns.Add( punkSpawnFour );
					spawns.Add( femalePunkSpawnFour );
					spawns.Add( largeSpawnFour );
					spawns.Add( basicSpawnFour );
					break;
				case 6:
					spawns.Add( femalePunkPinkSpawnFour );
					spawns.Add( femalePunkSpawnFour );
					spawns.Add( punkYellowSpawnFour );
					spawns.Add( punkSpawnFour );
					spawns.Add( basicSpawnFour );
					break;
				// Boss 1, go easy
				case 7:
					// Level 7 lists the same four fields as the one- and two-player tables, so the
					// first boss level does not scale with player count.
					spawns.Add( boss1Spawn );
					spawns.Add( punkSpawnTwo );
					spawns.Add( femalePunkPinkSpawnTwo );
					spawns.Add( basicSpawnTwo );
					break;
				// Skeletons
				case 8:
					// skeletonSpawnFour and femaleSkeletonSpawnFour are each added twice: four
					// entries from two fields.
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnFour );
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnFour );
					break;
				case 9:
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnFour );
					spawns.Add( basicSpawnTwo );
					spawns.Add( largeSpawnFour ); // 4 zombies
					spawns.Add( largeSpawnFour ); // another 4
					break;
				case 10:
					spawns.Add( businessZombieSpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnFour);
					break;
				// skeleton boss
				case 11:
					// The skeleton boss level keeps femaleSkeletonSpawnTwo, a Two field, even in
					// this table.
					spawns.Add( skeletonBossSpawn );
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnTwo );
					break;
				case 12:
					// businessZombie2SpawnFour is listed twice in level 12.
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( raver1SpawnFour );
					spawns.Add( raver3SpawnFour );
					spawns.Add( largeSpawnFour );
					break;
				// RAVE UP
				case 13:
					// raver1SpawnFour is added twice in level 13, so five entries cover four raver
					// families.
					spawns.Add( raver1SpawnFour );
					spawns.Add( raver2SpawnFour );
					spawns.Add( raver1SpawnFour );
					spawns.Add( raver3SpawnFour );
					spawns.Add( raver4SpawnFour );
					break;
				case 14:
					spawns.Add( raver2SpawnFour );
					spawns.Add( raver2SpawnFour );
					spawns.Add( skeletonSpawnFour );
					spawns.Add( raver3SpawnFour );
					spawns.Add( raver4SpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					break;
				// RAVE Boss
				case 15:
					spawns.Add( raveBossSpawn );
					spawns.Add( raver1SpawnFour );
					spawns.Add( raver3SpawnFour );
					spawns.Add( raver4SpawnFour );
					break;
				case 16:
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnFour );
					spawns.Add( raver3SpawnFour );
					spawns.Add( businessZombieSpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					break;
				case 17:
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnFour );
					spawns.Add( basicSpawnTwelve );
					spawns.Add( largeSpawnFour );
					break;
				case 18:
					// Level 18 matches the two-player level 18 except for skeletonSpawnFour in
					// place of skeletonSpawnTwo.
					spawns.Add( largeSpawnTen );
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnFour );
					break;
				case 19:
					spawns.Add( footballBossSpawn );
					spawns.Add( femalePunkPinkSpawnFour );
					spawns.Add( femalePunkSpawnFour );
					break;
				case 20:
					// largeSpawnTen is added twice; the first arguments sum to 10+10+4 = 24.
					spawns.Add( largeSpawnTen );
					spawns.Add( largeSpawnTen );
					spawns.Add( basicSpawnFour );
					break;
				// The trap
				case 21:
					spawns.Add( basicSpawnTwelve );
					spawns.Add( femalePunkPinkSpawnFour );
					spawns.Add( femalePunkSpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					break;
				case 22:
					// Level 22 repeats both business zombie Four fields, giving six entries from
					// four fields.
					spawns.Add( skeletonSpawnFour );
					spawns.Add( businessZombieSpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( businessZombieSpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( punkYellowSpawnFour );
					break;
				// boss 23
				case 23:
					spawns.Add( superEvilBossSpawn );
					spawns.Add( businessZombieSpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( businessZombieSpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					break;
				case 24:
					spawns.Add( basicSpawnFour );
					spawns.Add( largeSpawnFour );
					spawns.Add( raver1SpawnFour );
					spawns.Add( raver2SpawnFour );
					spawns.Add( raver3SpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( punkYellowSpawnFour );
					break;
				case 25:
					// Level 25 has ten entries, with raver2SpawnFour twice. The first arguments
					// sum to 12+10+8×4 = 54.
					spawns.Add( basicSpawnTwelve );
					spawns.Add( largeSpawnTen );
					spawns.Add( raver1SpawnFour );
					spawns.Add( raver2SpawnFour );
					spawns.Add( businessZombieSpawnFour);
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( punkSpawnFour );
					spawns.Add( raver2SpawnFour );
					spawns.Add( femalePunkSpawnFour  );
					spawns.Add( skeletonSpawnFour);
					break;
				// Endless
				case 26:
					// Level 26 holds four basicSpawnFour entries and two largeSpawnFour, twice the
					// one- and two-player level 26 list.
					spawns.Add( basicSpawnFour );
					spawns.Add( basicSpawnFour );
					spawns.Add( largeSpawnFour );
					spawns.Add( basicSpawnFour );
					spawns.Add( basicSpawnFour );
					spawns.Add( largeSpawnFour );
					break;
				// Out-of-range levels fall back to basicSpawn and largeSpawn, whose first
				// arguments are lower than anything in this table's level 0.
				default:
					spawns.Add( basicSpawn );
					spawns.Add( largeSpawn );
					break;
			}
			return spawns;
		}

		/// <summary>
		/// For every level, the four-player table lists the same fields in the same order as the
		/// three-player table. A change meant for both player counts must be made in both methods.
		/// </summary>
		public List<Spawn> CreateLevelFourPlayer( int level ) {
			List<Spawn> spawns = new List<Spawn>();
		
			switch( level ) {
				case 0:
					spawns.Add( basicSpawnTwo );
					break;
				case 1:
					spawns.Add( basicSpawnTwo );
					spawns.Add( largeSpawnTwo );
					break;
				case 2:
					spawns.Add( basicSpawnFour );
					spawns.Add( largeSpawnFour );
					break;
				case 3:
					spawns.Add( basicSpawnFour );
					spawns.Add( basicSpawnFour );
					spawns.Add( largeSpawnTwo );
					spawns.Add( largeSpawnTwo );
					break;
				case 4:
					spawns.Add( basicSpawnTen );
					spawns.Add( largeSpawnFour );
					spawns.Add( punkSpawnTwo );
					spawns.Add( femalePunkSpawnTwo );
					break;
				case 5:
					spawns.Add( punkSpawnFour );
					spawns.Add( femalePunkSpawnFour );
					spawns.Add( largeSpawnFour );
					spawns.Add( basicSpawnFour );
					break;
				case 6:
					spawns.Add( femalePunkPinkSpawnFour );
					spawns.Add( femalePunkSpawnFour );
					spawns.Add( punkYellowSpawnFour );
					spawns.Add( punkSpawnFour );
					spawns.Add( basicSpawnFour );
					break;
				// Boss 1, go easy
				case 7:
					// As in every table, the first boss level reuses the same four fields.
					spawns.Add( boss1Spawn );
					spawns.Add( punkSpawnTwo );
					spawns.Add( femalePunkPinkSpawnTwo );
					spawns.Add( basicSpawnTwo );
					break;
				// Skeletons
				case 8:
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnFour );
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnFour );
					break;
				case 9:
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnFour );
					spawns.Add( basicSpawnTwo );
					spawns.Add( largeSpawnFour ); // 4 zombies
					spawns.Add( largeSpawnFour ); // another 4
					break;
				case 10:
					spawns.Add( businessZombieSpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnFour);
					break;
				// skeleton boss
				case 11:
					spawns.Add( skeletonBossSpawn );
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnTwo );
					break;
				case 12:
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( raver1SpawnFour );
					spawns.Add( raver3SpawnFour );
					spawns.Add( largeSpawnFour );
					break;
				// RAVE UP
				case 13:
					spawns.Add( raver1SpawnFour );
					spawns.Add( raver2SpawnFour );
					spawns.Add( raver1SpawnFour );
					spawns.Add( raver3SpawnFour );
					spawns.Add( raver4SpawnFour );
					break;
				case 14:
					spawns.Add( raver2SpawnFour );
					spawns.Add( raver2SpawnFour );
					spawns.Add( skeletonSpawnFour );
					spawns.Add( raver3SpawnFour );
					spawns.Add( raver4SpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					break;
				// RAVE Boss
				case 15:
					spawns.Add( raveBossSpawn );
					spawns.Add( raver1SpawnFour );
					spawns.Add( raver3SpawnFour );
					spawns.Add( raver4SpawnFour );
					break;
				case 16:
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnFour );
					spawns.Add( raver3SpawnFour );
					spawns.Add( businessZombieSpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					break;
				case 17:
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnFour );
					spawns.Add( basicSpawnTwelve );
					spawns.Add( largeSpawnFour );
					break;
				case 18:
					spawns.Add( largeSpawnTen );
					spawns.Add( skeletonSpawnFour );
					spawns.Add( femaleSkeletonSpawnFour );
					break;
				case 19:
					spawns.Add( footballBossSpawn );
					spawns.Add( femalePunkPinkSpawnFour );
					spawns.Add( femalePunkSpawnFour );
					break;
				case 20:
					spawns.Add( largeSpawnTen );
					spawns.Add( largeSpawnTen );
					spawns.Add( basicSpawnFour );
					break;
				// The trap
				case 21:
					spawns.Add( basicSpawnTwelve );
					spawns.Add( femalePunkPinkSpawnFour );
					spawns.Add( femalePunkSpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					break;
				case 22:
					spawns.Add( skeletonSpawnFour );
					spawns.Add( businessZombieSpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( businessZombieSpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( punkYellowSpawnFour );
					break;
				// boss 23
				case 23:
					// The final boss level adds superEvilBossSpawn with each business zombie Four
					// field twice.
					spawns.Add( superEvilBossSpawn );
					spawns.Add( businessZombieSpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( businessZombieSpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					break;
				case 24:
					spawns.Add( basicSpawnFour );
					spawns.Add( largeSpawnFour );
					spawns.Add( raver1SpawnFour );
					spawns.Add( raver2SpawnFour );
					spawns.Add( raver3SpawnFour );
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( punkYellowSpawnFour );
					break;
				case 25:
					spawns.Add( basicSpawnTwelve );
					spawns.Add( largeSpawnTen );
					spawns.Add( raver1SpawnFour );
					spawns.Add( raver2SpawnFour );
					spawns.Add( businessZombieSpawnFour);
					spawns.Add( businessZombie2SpawnFour );
					spawns.Add( punkSpawnFour );
					spawns.Add( raver2SpawnFour );
					spawns.Add( femalePunkSpawnFour  );
					spawns.Add( skeletonSpawnFour);
					break;
				// Endless
				case 26:
					// Endless level 26 matches the three-player list: four basicSpawnFour entries
					// and two largeSpawnFour.
					spawns.Add( basicSpawnFour );
					spawns.Add( basicSpawnFour );
					spawns.Add( largeSpawnFour );
					spawns.Add( basicSpawnFour );
					spawns.Add( basicSpawnFour );
					spawns.Add( largeSpawnFour );
					break;
				// Out-of-range levels get the same default pair as every other table.
				default:
					spawns.Add( basicSpawn );
					spawns.Add( largeSpawn );
					break;
			}
			return spawns;
		}

	}
}
