/*
 * Drives a timed light show: the constructor builds the laser, can, particle and sweep rigs and
 * fills a list of triggers, each pairing a time with a LightingConfigType. Update first advances
 * every light in clubLights, then ApplyLighting takes the first due trigger in list order, removes
 * it and hands its type to SetRig. SetRig either appends rig lights to clubLights or empties it
 * first, and DrawToLightMap draws whatever clubLights holds at that moment. Because at most one
 * trigger is applied per Update, triggers sharing a time, or overtaken by a jump in elapsed time,
 * run on successive calls in list order.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BTZ
{
    class LightingManager
    {
        /// <summary>
        /// Latest array from getPulseLights; each pulse config overwrites it and reads it only
        /// inside its own case.
        /// </summary>
        private CanLight[] pulses;
        /// <summary>
        /// Latest getZigZagPulseLights array, kept and read the same way as pulses.
        /// </summary>
        private CanLight[] zigZagPulses;
        /// <summary>
        /// The active lights: Update and DrawToLightMap walk it in order, and only SetRig changes
        /// it.
        /// </summary>
        private List<Light> clubLights = new List<Light>();
        /// <summary>
        /// Starts as ClearAll for the constructor's first SetRig; afterwards it records the last
        /// applied trigger type and nothing else in this class reads it.
        /// </summary>
        LightingConfigType lightConfigType = LightingConfigType.ClearAll;
        /// <summary>
        /// Pending schedule in seconds scaled by 1000; ApplyLighting removes each entry once
        /// applied, so every entry fires at most once and the list only shrinks after construction.
        /// </summary>
        List<LightTrigger> lightingTriggers = new List<LightTrigger>();
        /// <summary>
        /// Reused holder for the entry applied in the current ApplyLighting call; cleared at the
        /// start of each call.
        /// </summary>
        List<LightTrigger> lightingToRemove = new List<LightTrigger>();
        /// <summary>
        /// One shared strobe instance. Every strobe config sets the rate on this same object, so a
        /// new rate also applies to a strobe already in clubLights, which holds it once.
        /// </summary>
        Strobe strobe = new Strobe();
        /// <summary>
        /// The constructor initializes these rigs before its first SetRig, and every light SetRig
        /// adds comes from them or from strobe.
        /// </summary>
        CanRig canRig = new CanRig();
        LaserRig laserRig = new LaserRig();
        ParticleLightRig particleRig = new ParticleLightRig();
        SweepRig sweepRig = new SweepRig();
        /// <summary>
        /// Scratch references reassigned to whatever the rig getters return; no case reads them
        /// across calls.
        /// </summary>
        List<Laser> tmplasers = new List<Laser>();
        List<CanLight> tmpcans = new List<CanLight>();
        List<SweepLight> tmpSweeps = new List<SweepLight>();
        List<CanLight> tmpPulses = new List<CanLight>();
        /// <summary>
        /// Prepares the rigs, applies ClearAll to the still-empty light list, then registers the
        /// schedule; entries are written roughly by time, but list order, not time, decides which
        /// due entry runs first.
        /// </summary>
        public LightingManager()
        {
            laserRig.createLasers();
            canRig.createCans();
            particleRig.createParticleLights();
            sweepRig.Init();
            // With ClearAll this only empties a list that is already empty; no trigger exists yet.
            SetRig(lightConfigType);
            // AddSkullSolid has no case in SetRig, so it reaches the default branch and clears
            // clubLights; with time 0 it fires on the first Update whose elapsed value is above
            // zero.
            lightingTriggers.Add(new LightTrigger(0, LightingConfigType.AddSkullSolid));
            // Times are seconds multiplied by 1000, so gamePlayTimeElapsed must use the same unit;
            // 14.1 s becomes 14100.
            lightingTriggers.Add(new LightTrigger(1000f * 14.1f, LightingConfigType.AddGreenCornerLasers));
            lightingTriggers.Add(new LightTrigger(1000f * 27.8f, LightingConfigType.SlowStrobe_AllLasers));
            lightingTriggers.Add(new LightTrigger(1000f * 27.9f, LightingConfigType.AddFadingCans));
            lightingTriggers.Add(new LightTrigger(1000f * 34.7f, LightingConfigType.AddDiagonalTriangleSlow));
            // ClearAll at 43.7 s and SlowStrobe_AllLasers 0.02 s later run on separate Update
            // calls; the strobe config clears the list again itself.
            lightingTriggers.Add(new LightTrigger(1000f * 43.7f, LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * 43.72f, LightingConfigType.SlowStrobe_AllLasers));
            lightingTriggers.Add(new LightTrigger(1000f * 44.0f, LightingConfigType.AddFadingCans));
            // This 65.68 s entry sits before the 62.08 s one; at 62.1 s it is not yet due, so the
            // scan passes it and the strobe entry fires first, then once 65.68 s passes this one
            // fires and the 65.687 s entry follows on the next call.
            lightingTriggers.Add(new LightTrigger(1000f * 65.68f, LightingConfigType.AddGreenCornerLasers));
            lightingTriggers.Add(new LightTrigger(1000f * 62.08f, LightingConfigType.AddMedFastStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * 65.687f, LightingConfigType.FastStrobe_AllLasers));
            // Two entries at 71.14 s: the strobe config rebuilds lasers and strobe on one call and
            // the sweep is added on the next.
            lightingTriggers.Add(new LightTrigger(1000f * 71.14f, LightingConfigType.SlowStrobe_AllLasers));
            lightingTriggers.Add(new LightTrigger(1000f * 71.14f, LightingConfigType.AddSweepLeftRightBioRed));
            lightingTriggers.Add(new LightTrigger(1000f * 74.04f, LightingConfigType.AddDiagonalBoxSkyBlue));
            lightingTriggers.Add(new LightTrigger(1000f * 74.54f, LightingConfigType.AddShortFastStrobe));
            // SlowStrobe_AllLasers empties clubLights, so the red sweep and sky-blue boxes added
            // since 71.14 s are dropped here and the sweep returns with the 75.04 s entry.
            lightingTriggers.Add(new LightTrigger(1000f * 75.0F, LightingConfigType.SlowStrobe_AllLasers));
            lightingTriggers.Add(new LightTrigger(1000f * 75.04f, LightingConfigType.AddSweepLeftRightBioRed));
            lightingTriggers.Add(new LightTrigger(1000f * 79.04f, LightingConfigType.AddDiagonalBoxSkyBlue));
            lightingTriggers.Add(new LightTrigger(1000f * 79.54f, LightingConfigType.AddShortFastStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * 80.0f, LightingConfigType.SlowStrobe_AllLasers));
            // Its time passed long before the neighbouring entries, so it fires two frames after the
            // first 71.14 s entry, while the 74.04 s entry is not yet due; the sweep is lit by then,
            // so it adds nothing.
            lightingTriggers.Add(new LightTrigger(1000f * 71.14f, LightingConfigType.AddSweepLeftRightBioRed));
            lightingTriggers.Add(new LightTrigger(1000f * 80.1f, LightingConfigType.AddFadingCans));
            lightingTriggers.Add(new LightTrigger(1000f * 83.04f, LightingConfigType.AddDiagonalBoxSkyBlue));
            lightingTriggers.Add(new LightTrigger(1000f * 83.54f, LightingConfigType.AddShortFastStrobe));
            // A second 79.04 s entry placed after the 83.54 s one: it is passed over until the
            // earlier 79.04 s entry is gone, then fires on the next call, when the 79.54 s, 80 s
            // and later entries ahead of it are not yet due.
            lightingTriggers.Add(new LightTrigger(1000f * 79.04f, LightingConfigType.AddDiagonalBoxSkyBlue));
            lightingTriggers.Add(new LightTrigger(1000f * 84.0f, LightingConfigType.SlowStrobe_AllLasers));
            lightingTriggers.Add(new LightTrigger(1000f * 88.04f, LightingConfigType.AddDiagonalBoxSkyBlue));
            lightingTriggers.Add(new LightTrigger(1000f * 88.54f, LightingConfigType.AddShortFastStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * 88.9f, LightingConfigType.SlowStrobe_AllLasers));
            lightingTriggers.Add(new LightTrigger(1000f * 92.1f, LightingConfigType.AddFadingCans));
            lightingTriggers.Add(new LightTrigger(1000f * 95.68f, LightingConfigType.AddGreenCornerLasers));
            // DiscoBallSlow clears clubLights, so from 139 s the disco ball is the only light
            // until triangle pulses are appended from 158.2 s.
            lightingTriggers.Add(new LightTrigger(1000f * 139f, LightingConfigType.DiscoBallSlow));
            lightingTriggers.Add(new LightTrigger(1000f * (158.2F), LightingConfigType.Add3RandomPulseRingsFastTriangle));
            lightingTriggers.Add(new LightTrigger(1000f * (161.55F), LightingConfigType.Add3RandomPulseRingsFastTriangle));

            // SlowStrobe clears the disco ball and both earlier triangle batches; the next eight
            // batches are appended on top of the strobe alone.
            lightingTriggers.Add(new LightTrigger(1000f * 165f, LightingConfigType.SlowStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * (165.150f), LightingConfigType.Add3RandomPulseRingsFastTriangle));
            lightingTriggers.Add(new LightTrigger(1000f * (166.150f), LightingConfigType.Add3RandomPulseRingsFastTriangle));
            lightingTriggers.Add(new LightTrigger(1000f * (167.150f), LightingConfigType.Add3RandomPulseRingsFastTriangle));
            lightingTriggers.Add(new LightTrigger(1000f * (168.150f), LightingConfigType.Add3RandomPulseRingsFastTriangle));
            lightingTriggers.Add(new LightTrigger(1000f * (169.150f), LightingConfigType.Add3RandomPulseRingsFastTriangle));
            lightingTriggers.Add(new LightTrigger(1000f * (170.150f), LightingConfigType.Add3RandomPulseRingsFastTriangle));
            lightingTriggers.Add(new LightTrigger(1000f * (171.150f), LightingConfigType.Add3RandomPulseRingsFastTriangle));
            lightingTriggers.Add(new LightTrigger(1000f * (172.150f), LightingConfigType.Add3RandomPulseRingsFastTriangle));
            // ClearAll 0.1 s after the last batch, then the strobe, then two 172.45 s additions
            // that land on successive Update calls.
            lightingTriggers.Add(new LightTrigger(1000f * (172.25f), LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * (172.35f), LightingConfigType.SlowStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * (172.45f), LightingConfigType.AddDiagonalBoxSkyBlue));
            lightingTriggers.Add(new LightTrigger(1000f * (172.45f), LightingConfigType.AddPulseLightsBox));

            lightingTriggers.Add(new LightTrigger(1000f * (178.6f), LightingConfigType.ClearAll));
            // After the clear the strobe is absent, so AddShortFastStrobe adds it alone at rate .5
            // until the 181 s clear.
            lightingTriggers.Add(new LightTrigger(1000f * (178.7f), LightingConfigType.AddShortFastStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * (181f), LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * (184), LightingConfigType.AddSweepLeftRightStar));
            lightingTriggers.Add(new LightTrigger(1000f * (187), LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * (187), LightingConfigType.AddFadingCans));
            lightingTriggers.Add(new LightTrigger(1000f * (191), LightingConfigType.AddDiagonalBoxSkyBlue));
            lightingTriggers.Add(new LightTrigger(1000f * (191.5F), LightingConfigType.AddShortFastStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * (192.0F), LightingConfigType.SlowStrobe_AllLasers));
            lightingTriggers.Add(new LightTrigger(1000f * (192.1F), LightingConfigType.AddFadingCans));

            // No trigger is due between 192.1 s and 288 s, so the lasers, strobe and cans set up
            // around 192 s stay lit for that stretch.
            lightingTriggers.Add(new LightTrigger(1000f * (288), LightingConfigType.ClearAll));
            // Each Add20RandomPulseRings appends what getRandomPulseLights returns, and the
            // ClearAll entries between them empty the list before the next batch.
            lightingTriggers.Add(new LightTrigger(1000f * (293.6F), LightingConfigType.Add20RandomPulseRings));
            lightingTriggers.Add(new LightTrigger(1000f * (297.6F), LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * (300.6F), LightingConfigType.Add20RandomPulseRings));
            lightingTriggers.Add(new LightTrigger(1000f * (305.6F), LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * (307.6F), LightingConfigType.Add20RandomPulseRings));
            lightingTriggers.Add(new LightTrigger(1000f * (311.6F), LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * (314.2F), LightingConfigType.Add20RandomPulseRings));
            lightingTriggers.Add(new LightTrigger(1000f * (318.6F), LightingConfigType.ClearAll));

            lightingTriggers.Add(new LightTrigger(1000f * (320f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (321f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (322f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (323f), LightingConfigType.Add3RandomPulseRingsFast));
            // This 339.6 s ClearAll sits among one-second ring entries that fall due long before
            // it; it fires once elapsed passes 339.6 s, after the 339.1 s batch, clearing that
            // batch, and the second 339.6 s ClearAll further down runs on the following call, both
            // before the 340 s entry.
            lightingTriggers.Add(new LightTrigger(1000f * (339.6F), LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * (324f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (325f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (326f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (327f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (328f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (329.6F), LightingConfigType.ClearAll));

            lightingTriggers.Add(new LightTrigger(1000f * (330f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (331f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (332f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (333f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (334f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (339.6F), LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * (335f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (336f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (337f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (338f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (339f), LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * (339.1F), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (340f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (341f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (342f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (343f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (344f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (345f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (346f), LightingConfigType.Add3RandomPulseRingsFast));
            lightingTriggers.Add(new LightTrigger(1000f * (347f), LightingConfigType.Add3RandomPulseRingsFast));
            
            // ClearAll and SlowStrobe share 348 s and run on successive calls; SlowStrobe also
            // clears the list itself.
            lightingTriggers.Add(new LightTrigger(1000f * (348f), LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * (348f), LightingConfigType.SlowStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * (348.1f), LightingConfigType.AddZigZagPulseLights));
            
            // SlowStrobe drops the zigzag lights, leaving the strobe, and the star pulses are
            // appended 0.1 s later.
            lightingTriggers.Add(new LightTrigger(1000f * 353.3F, LightingConfigType.SlowStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * 353.4F, LightingConfigType.AddPulseLightsStars));

            lightingTriggers.Add(new LightTrigger(1000f * 355.45f, LightingConfigType.SlowStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * 355.5F, LightingConfigType.ClearAll));
            // Two AddFadingCans entries one second apart with no clear between, so the second
            // appends get4CornerCans's result again; the 356.6 s zigzag entry follows on the next
            // call.
            lightingTriggers.Add(new LightTrigger(1000f * 355.6F, LightingConfigType.AddFadingCans));
            lightingTriggers.Add(new LightTrigger(1000f * 356.6F, LightingConfigType.AddFadingCans));
            lightingTriggers.Add(new LightTrigger(1000f * 356.6F, LightingConfigType.AddZigZagPulseLights));


            lightingTriggers.Add(new LightTrigger(1000f * 359.9f, LightingConfigType.SlowStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * 360.4F, LightingConfigType.AddPulseLightsStars));

            lightingTriggers.Add(new LightTrigger(1000f * 362.45f, LightingConfigType.SlowStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * 362.5f, LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * 362.6f, LightingConfigType.AddFadingCans));
            // This SlowStrobe clears the cans added at 362.6 s, so they stay in clubLights for
            // only 0.05 s before the zigzag lights join the strobe.
            lightingTriggers.Add(new LightTrigger(1000f * 362.65f, LightingConfigType.SlowStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * 362.7f, LightingConfigType.AddZigZagPulseLights));

            lightingTriggers.Add(new LightTrigger(1000f * 366.9f, LightingConfigType.SlowStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * 370f, LightingConfigType.AddPulseLightsStars));

            lightingTriggers.Add(new LightTrigger(1000f * 372.45f, LightingConfigType.SlowStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * 373.45F, LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * 373.55f, LightingConfigType.AddFadingCans));

            lightingTriggers.Add(new LightTrigger(1000f * 405, LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * (409.1F), LightingConfigType.Add20RandomPulseRings));
            // No clear between 409.1 s and 410 s, so the second batch joins the first until the
            // 415.2 s clear.
            lightingTriggers.Add(new LightTrigger(1000f * (410f), LightingConfigType.Add20RandomPulseRings));
            lightingTriggers.Add(new LightTrigger(1000f * (415.2f), LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * (416f), LightingConfigType.Add20RandomPulseRings));
            lightingTriggers.Add(new LightTrigger(1000f * (420.2f), LightingConfigType.ClearAll));

            lightingTriggers.Add(new LightTrigger(1000f * 430f, LightingConfigType.SlowStrobe));
            // The 32 slow rings join the strobe set at 430 s, the cans at 435.66 s join both, and
            // nothing clears them until 458 s.
            lightingTriggers.Add(new LightTrigger(1000f * 430.1f, LightingConfigType.Add32RandomPulseRingsSlow));
            lightingTriggers.Add(new LightTrigger(1000f * 435.66f, LightingConfigType.AddFadingCans));

            lightingTriggers.Add(new LightTrigger(1000f * 458f, LightingConfigType.SlowStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * 458.5f, LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * 459f, LightingConfigType.AddZigZagPulseLights));
            lightingTriggers.Add(new LightTrigger(1000f * (463f), LightingConfigType.SlowStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * (463.1F), LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * (463.2F), LightingConfigType.AddPulseLightsStars));

            lightingTriggers.Add(new LightTrigger(1000f * (465.5f), LightingConfigType.SlowStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * (465.6F), LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * (466.4F), LightingConfigType.SlowStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * (466.5F), LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * (466.7F), LightingConfigType.AddZigZagPulseLights));
            
            lightingTriggers.Add(new LightTrigger(1000f * (470.1f), LightingConfigType.AddPulseLightsStars));

            lightingTriggers.Add(new LightTrigger(1000f * 472.8f, LightingConfigType.SlowStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * 472.9f, LightingConfigType.ClearAll));
            // ClearAll and the zigzag lights share 472.9 s and apply on successive calls.
            lightingTriggers.Add(new LightTrigger(1000f * 472.9f, LightingConfigType.AddZigZagPulseLights));

            lightingTriggers.Add(new LightTrigger(1000f * 476f, LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * 476.1f, LightingConfigType.AddPulseLightsStars));

            lightingTriggers.Add(new LightTrigger(1000f * 478.7f, LightingConfigType.AddZigZagPulseLights));

            // Here the strobe is absent after the 476 s clear, so it joins the star and zigzag
            // lights and goes with the 485 s clear.
            lightingTriggers.Add(new LightTrigger(1000f * 484.0f, LightingConfigType.AddMedFastStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * 485.0f, LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * 485.1f, LightingConfigType.AddFadingCans));


            // Flowers are appended to the cans from 485.1 s, and this set lasts until the 720.1 s
            // clear.
            lightingTriggers.Add(new LightTrigger(1000f * 571.758f, LightingConfigType.Add20RandomFlowers));

            lightingTriggers.Add(new LightTrigger(1000f * 720.1f, LightingConfigType.ClearAll));
            lightingTriggers.Add(new LightTrigger(1000f * 720.2F, LightingConfigType.AddFadingCans));
            lightingTriggers.Add(new LightTrigger(1000f * 720.3F, LightingConfigType.AddGreenCornerLasers));

            // SlowStrobe drops the cans and lasers set up at 720 s, and the cans come back 0.1 s
            // later without the lasers.
            lightingTriggers.Add(new LightTrigger(1000f * 948f, LightingConfigType.SlowStrobe));
            lightingTriggers.Add(new LightTrigger(1000f * 948.1f, LightingConfigType.AddFadingCans));

            lightingTriggers.Add(new LightTrigger(1000f * 1080f, LightingConfigType.ClearAll));
            // Last entry: once it runs, lightingTriggers is empty, ApplyLighting finds nothing,
            // and nothing in this class changes clubLights again.
            lightingTriggers.Add(new LightTrigger(1000f * 1080.1f, LightingConfigType.DiscoBallSlowRedSkulls));
        }
        /// <summary>
        /// Advances every active light with gameTime, then checks the schedule; gamePlayTimeElapsed
        /// is the only value compared with the trigger times.
        /// </summary>
        public void Update(GameTime gameTime, float gamePlayTimeElapsed)
        {
            for (int i = 0; i < clubLights.Count; i++)
            {
                clubLights[i].Update(gameTime);
            }

            // Runs after the light updates, so lights a trigger adds here get their first Update
            // on the next call.
            ApplyLighting(gamePlayTimeElapsed);


        }
        /// <summary>
        /// Draws each active light in list order onto the given batch; no Begin or End call is made
        /// here.
        /// </summary>
        public void DrawToLightMap(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < clubLights.Count; i++)
            {
                clubLights[i].DrawToLightMap(spriteBatch);
            }
        }

        /// <summary>
        /// Applies at most one trigger per call: the first entry in list order whose time has
        /// passed, not necessarily the one with the smallest time.
        /// </summary>
        private void ApplyLighting(float gamePlayTimeElapsed)
        {
            lightingToRemove.Clear();
            for (int i = 0; i < lightingTriggers.Count; i++)
            {
                // Strictly greater, so an entry applies only once elapsed exceeds its time; the
                // entry at 0 needs elapsed above zero.
                if (gamePlayTimeElapsed > lightingTriggers[i].TriggerTime)
                {
                    lightingToRemove.Add(lightingTriggers[i]);
                    lightConfigType = lightingTriggers[i].LightType;
                    SetRig(lightConfigType);
                    // Stopping at the first match makes a backlog, such as after elapsed jumps
                    // forward, drain one entry per call in list order; without the break every due
                    // entry would apply in one call and a later clearing config would undo the
                    // additions before it.
                    break;
                }

            }

            // Removal happens after the scan so the list is not changed while being indexed;
            // lightingToRemove holds at most one entry.
            for (int i = 0; i < lightingToRemove.Count; i++)
            {
                lightingTriggers.Remove(lightingToRemove[i]);
            }
        }

        /// <summary>
        /// ClearAll, SlowStrobe, both _AllLasers strobes, both disco-ball configs and any config
        /// without a case empty clubLights first; the rest append. Only AddMedFastStrobe,
        /// AddShortFastStrobe, AddSweepLeftRightBioRed and AddDiagonalBoxSkyBlue check Contains
        /// before adding.
        /// </summary>
        private void SetRig(LightingConfigType lightingConfigType)
        {
            tmplasers.Clear();
            switch (lightingConfigType)
            {
                // Appends the corner lasers to whatever is already lit, without clearing.
                case LightingConfigType.AddGreenCornerLasers:
                    tmplasers = laserRig.getCornerLights();
                    for (int i = 0; i < tmplasers.Count; i++)
                    {
                        clubLights.Add(tmplasers[i]);
                    }

                    break;
                // Appends the center can; no entry in this schedule uses this config.
                case LightingConfigType.AddBlueCenterCan:
                    clubLights.Add(canRig.getCenterCan());
                    break;
                // Leaves the strobe, at rate 3, as the only light.
                case LightingConfigType.SlowStrobe:
                    clubLights.Clear();
                    strobe.SetStrobeRate(3f);
                    clubLights.Add(strobe);
                    break;
                // Resets the scene to all lasers plus the strobe at rate 3; the list is emptied
                // first, so the strobe needs no Contains check here.
                case LightingConfigType.SlowStrobe_AllLasers:
                    clubLights.Clear();
                    tmplasers = laserRig.getAllLaserLights();
                    for (int i = 0; i < tmplasers.Count; i++)
                    {
                        clubLights.Add(tmplasers[i]);
                    }
                    strobe.SetStrobeRate(3f);
                    clubLights.Add(strobe);
                    break;
                // Same as the slow variant but sets rate .08 on the strobe.
                case LightingConfigType.FastStrobe_AllLasers:
                    clubLights.Clear();
                    tmplasers = laserRig.getAllLaserLights();
                    for (int i = 0; i < tmplasers.Count; i++)
                    {
                        clubLights.Add(tmplasers[i]);
                    }
                    strobe.SetStrobeRate(.08f);
                    clubLights.Add(strobe);
                    break;
                // Changes only the strobe's rate and keeps every other light; the Contains check
                // adds the strobe if a clear removed it and otherwise leaves its single entry in
                // place.
                case LightingConfigType.AddMedFastStrobe:
                    strobe.SetStrobeRate(.05f);
                    if (!clubLights.Contains(strobe))
                        clubLights.Add(strobe);
                    break;
                // Appends what get4CornerCans returns to the current lights.
                case LightingConfigType.AddFadingCans:
                    tmpcans = canRig.get4CornerCans();
                    for (int i = 0; i < tmpcans.Count; i++)
                    {
                        clubLights.Add(tmpcans[i]);
                    }
                    break;
                // Rate .5; if the strobe is already lit this only changes its rate.
                case LightingConfigType.AddShortFastStrobe:
                    strobe.SetStrobeRate(.5f);
                    if (!clubLights.Contains(strobe))
                        clubLights.Add(strobe);
                    break;
                // Replaces the scene with the disco ball alone.
                case LightingConfigType.DiscoBallSlow:
                    clubLights.Clear();
                    clubLights.Add(particleRig.getDiscoBall());
                    break;
                // Restyles the disco ball through setTextureColorAndScale, then shows it as the
                // only entry in the emptied list.
                case LightingConfigType.DiscoBallSlowRedSkulls:
                    clubLights.Clear();
                    particleRig.getDiscoBall().setTextureColorAndScale(LightShapes.Skull, Color.Red, 0.4f);
                    clubLights.Add(particleRig.getDiscoBall());
                    break;
                // Each star sweep config tints its sweep LightYellow, then appends it without
                // clearing; none of the three checks Contains.
                case LightingConfigType.AddSweepLeftStar:
                    sweepRig.SweepLeftStar().Color = Color.LightYellow;
                    clubLights.Add(sweepRig.SweepLeftStar());
                    break;
                case LightingConfigType.AddSweepRightStar:
                    sweepRig.SweepRightStar().Color = Color.LightYellow;
                    clubLights.Add(sweepRig.SweepRightStar());
                    break;
                case LightingConfigType.AddSweepLeftRightStar:
                    sweepRig.SweepLeftRightStar().Color = Color.LightYellow;
                    clubLights.Add(sweepRig.SweepLeftRightStar());
                    break;
                // Sets the bioLight texture and red color on every call, even when the sweep is
                // already lit, so a repeat trigger restyles it but adds no second entry.
                case LightingConfigType.AddSweepLeftRightBioRed:

                    sweepRig.SweepLeftRight.Texture = BTZ.bioLight;
                    sweepRig.SweepLeftRight.Color = Color.Red;

                    if (!clubLights.Contains(sweepRig.SweepLeftRight))
                        clubLights.Add(sweepRig.SweepLeftRight);
                    break;
                // Styled the same way as the left-right sweep but appended without a Contains
                // check; no entry in this schedule uses it.
                case LightingConfigType.AddSweepRightLeftBioRed:
                    sweepRig.SweepRightLeft.Texture = BTZ.bioLight;
                    sweepRig.SweepRightLeft.Color = Color.Red;
                    clubLights.Add(sweepRig.SweepRightLeft);
                    break;

                // Appends the triangle diagonals with no Contains check, unlike the sky-blue box
                // variant below.
                case LightingConfigType.AddDiagonalTriangleSlow:
                    tmpSweeps = sweepRig.Sweep4Diagonal(LightShapes.Triangle, Color.DarkMagenta, 0.8f, 8.5f);
                    for (int i = 0; i < tmpSweeps.Count; i++)
                    {
                        clubLights.Add(tmpSweeps[i]);
                    }
                    break;
                case LightingConfigType.AddDiagonalBoxSkyBlue:

                    // Often scheduled while lights from an earlier run of itself are still lit;
                    // the Contains check lets a repeat add only sweeps not already in clubLights.
                    tmpSweeps = sweepRig.Sweep4Diagonal(LightShapes.Box, Color.PowderBlue, 1.2f, 2.4f);
                    for (int i = 0; i < tmpSweeps.Count; i++)
                    {
                        if (!clubLights.Contains(tmpSweeps[i]))
                            clubLights.Add(tmpSweeps[i]);
                    }
                    break;

                // The fixed pulse shapes store the rig's array in pulses and append each element;
                // only the Box and Star forms are scheduled here.
                case LightingConfigType.AddPulseLightsRing:
                    pulses = canRig.getPulseLights(LightShapes.Ring);
                    for (int i = 0; i < pulses.Length; i++)
                    {
                        clubLights.Add(pulses[i]);
                    }
                    break;
                case LightingConfigType.AddPulseLightsBox:
                    pulses = canRig.getPulseLights(LightShapes.Box);
                    for (int i = 0; i < pulses.Length; i++)
                    {
                        clubLights.Add(pulses[i]);
                    }
                    break;
                case LightingConfigType.AddPulseLightsStars:
                    pulses = canRig.getPulseLights(LightShapes.Star);
                    for (int i = 0; i < pulses.Length; i++)
                    {
                        clubLights.Add(pulses[i]);
                    }
                    break;
                case LightingConfigType.Add3RandomPulseRings:
                case LightingConfigType.Add20RandomPulseRings:
                    // Count 20 despite the "3" in the first config name; the arguments shown here
                    // are what take effect.
                    tmpPulses = canRig.getRandomPulseLights(LightShapes.Ring, 20, 2f, false);
                    for (int i = 0; i < tmpPulses.Count; i++)
                    {
                        clubLights.Add(tmpPulses[i]);
                    }
                    break;
                // Used once, at 430.1 s, with count 32 and 3f and true as the remaining arguments.
                case LightingConfigType.Add32RandomPulseRingsSlow:
                    tmpPulses = canRig.getRandomPulseLights(LightShapes.Ring, 32, 3f, true);
                    for (int i = 0; i < tmpPulses.Count; i++)
                    {
                        clubLights.Add(tmpPulses[i]);
                    }
                    break;
                // Same count and other arguments as Add3RandomPulseRingsFast below, with Triangle
                // in place of Ring.
                case LightingConfigType.Add3RandomPulseRingsFastTriangle:
                    tmpPulses = canRig.getRandomPulseLights(LightShapes.Triangle, 3, .7f, false);
                    for (int i = 0; i < tmpPulses.Count; i++)
                    {
                        clubLights.Add(tmpPulses[i]);
                    }
                    break;
                // Scheduled at about one-second steps from 320 s to 347 s with ClearAll entries
                // between runs, so each batch of three joins those added since the last clear.
                case LightingConfigType.Add3RandomPulseRingsFast:
				  	tmpPulses = canRig.getRandomPulseLights(LightShapes.Ring, 3, .7f, false);
                    for (int i = 0; i < tmpPulses.Count; i++)
                    {
                        clubLights.Add(tmpPulses[i]);
                    }
                    break;

                // The zigzag array is kept in its own field and appended whole to whatever is lit.
                case LightingConfigType.AddZigZagPulseLights:
                    zigZagPulses = canRig.getZigZagPulseLights();
                    for (int i = 0; i < zigZagPulses.Length; i++)
                    {
                        clubLights.Add(zigZagPulses[i]);
                    }
                    break;
                // Twenty flower shapes with 3f and true, used once, at 571.758 s.
                case LightingConfigType.Add20RandomFlowers:

                    tmpPulses = canRig.getRandomPulseLights(LightShapes.Flower, 20, 3f, true);
                    for (int i = 0; i < tmpPulses.Count; i++)
                    {
                        clubLights.Add(tmpPulses[i]);
                    }
                    break;
                // Empties clubLights only; the strobe keeps the rate it was last given for the
                // next strobe config that adds it.
                case LightingConfigType.ClearAll:
                    clubLights.Clear();
                    break;
                // Any config without its own case clears the scene.
                default:
                    clubLights.Clear();
                    break;
            }
        }


    }
}
