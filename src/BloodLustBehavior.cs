/*
 * Gives an enemy the BLOOD_LUST id and an Update that does nothing.
 */
using com.dreamwagon.axe;

namespace BTZ
{
	public class BloodLustBehavior : Behavior
	{
    public BloodLustBehavior(Enemy enemy)
      : base(enemy)
		{
      this.Id = BLOOD_LUST;
    }
		
		public override void Update(Enemy otherEnemy, AIParameters aiParams)
		{
		}
	}
}
