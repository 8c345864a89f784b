/*
 * Pairs a trigger time with a lighting configuration type, both public fields set by the
 * constructor.
 */
namespace BTZ
{
    internal class LightTrigger
    {
        public float TriggerTime;
        public LightingConfigType LightType;

        public LightTrigger(float triggerTime, LightingConfigType lightType)
        {
            TriggerTime = triggerTime;
            LightType = lightType;
        }
    }
}
