/*
 * A plain set of enemy-AI tuning values handed to Behavior.Update: distances, direction-mixing
 * influences, a turn limit and two weights.
 */
namespace BTZ
{
    public class AIParameters
    {
        public float DetectionDistance;
        public float SeparationDistance;
        public float MoveInOldDirectionInfluence;
        public float MoveInFlockDirectionInfluence;
        public float MoveInRandomDirectionInfluence;
        public float MaxTurnRadians;
        public float PerMemberWeight;
        public float PerDangerWeight;
    }
}
