/*
 * Integrates axial acceleration samples from a flight recorder into velocity and altitude once
 * liftoff is detected, and turns barometric pressure into a temperature-compensated altitude.
 * Callers feed samples to IsLiftoff in time order. Before liftoff, each sample is added to running
 * sums of pressure and temperature. The first sample above 2 Gs turns those averages into the
 * launch-site altitude and the temperature offset, and later samples are integrated while the
 * maxima are tracked. Both altitude methods read the shared offset and lapse rate, so their
 * results change once liftoff or the DeltaTempFromStdAtm setter replaces the offset.
 */
using System;

namespace Parrot1
{
    class rocketFlight
    {
        /// <summary>
        /// Starts with no liftoff, empty sums and a temperature offset of 56.1, which stays in use
        /// until liftoff or the setter replaces it.
        /// </summary>
        public rocketFlight()
        {
            haveLiftoff = false;
            liftOffTime = 0;
            lastVelocity = 0;
            accumulatedVelocity = 0;
            accumulatedAltitude = 0;
            deltaTempFromStdAtm = 56.1F;
            stdAtmLapseRate = 0.0035639997F;
            preLaunchMeasurements = 0;
            sumBaroAtm = 0;
            sumTemperature = 0;
            maxBaroFt = 0;
            maxAltitude = 0;
            maxVelocity = 0;
            launchSiteAltitude = 0;
            launchSiteAltitudeCorrected = 0;
        }

        private int numValues;
        public int NumValues
        {
            get { return numValues; }
            // Setting the count allocates a new time array of that length, replacing any earlier
            // one.
            set
            {
                numValues = value;
                mTime = new Single[numValues];
            }
        }

        private Single[] mTime;
        private Single[] mAxial;
        private Single[] mLateral;
        private Single[] mTemperature;
        private Single[] mPressure;

        private Single liftOffTime;
        public Single LiftOffTime
        {
            get { return liftOffTime; }
        }

        private bool haveLiftoff;
        public bool HaveLiftoff
        {
            get { return haveLiftoff; }
            set { haveLiftoff = value; }
        }

        private Single lastTime;
        private Single lastAxialGs;
        private Single lastTemperature;
        private Single lastBaroAtm;
        private Single lastVelocity;
        private Single accumulatedVelocity;
        private Single maxVelocity;
        private Single accumulatedAltitude;
        private Single maxAltitude;

        /// <summary>
        /// Returns true only on the call that first detects liftoff and false on every other call.
        /// The ref outputs are written only on post-liftoff samples, so until then they keep the
        /// caller's values. Samples must come in increasing time order, because each step's time
        /// span is taken from the previous call.
        /// </summary>
        public bool IsLiftoff(Single time, Single axialGs, Single temperature, Single baroAtm, ref Single accelVelocity, ref Single accelAltitude)
        {
            bool answer;

            if (haveLiftoff)
            {
                // False-start guard: a reading below 2 Gs within 0.1 s of liftOffTime clears the
                // liftoff and the integrals, then returns false without updating lastTime. The
                // pre-launch sums and the maxima are kept, so averaging resumes from them on the
                // next call.
                if ((time - liftOffTime) < 0.1F)
                {
                    if (axialGs < 2)
                    {
                        haveLiftoff = false;
                        liftOffTime = 0;
                        lastVelocity = 0;
                        accumulatedVelocity = 0;
                        accumulatedAltitude = 0;
                        answer = false;
                        return answer;
                    }
                }
            }

            if (haveLiftoff)
            {
                // Trapezoidal step: the mean of this reading and the previous one, times 32.15,
                // gives the velocity change. Example: 3 Gs then 5 Gs over 0.01 s gives 4 × 32.15 ×
                // 0.01 = 1.286, and altitude grows by (lastVelocity + 0.643) × 0.01.
                var deltaTime = time - lastTime;
                var deltaVelocity = (((axialGs + lastAxialGs) / 2) * 32.15F) * deltaTime;
                var deltaAltitude = (lastVelocity + deltaVelocity / 2) * deltaTime;

                accumulatedVelocity += deltaVelocity;
                accelVelocity = accumulatedVelocity;

                accumulatedAltitude += deltaAltitude;
                accelAltitude = accumulatedAltitude;

                lastVelocity = accumulatedVelocity;

                if (accumulatedAltitude > maxAltitude)
                {
                    maxAltitude = accumulatedAltitude;
                }
                if (accumulatedVelocity > maxVelocity)
                {
                    maxVelocity = accumulatedVelocity;
                }
                // The barometric peak is tracked separately from the integrated one and uses the
                // offset fixed at liftoff.
                var baroFt = CompensatedBarometricAltitude(baroAtm);
                if (baroFt > maxBaroFt)
                {
                    maxBaroFt = baroFt;
                }

                lastTime = time;
                lastAxialGs = axialGs;

                answer = false;
            }
            else
            {
                //criteria for deciding that rocket has lifted off
                if (axialGs > 2)
                {
                    //set flag that rockets has lifted off
                    haveLiftoff = true;
                    // Runs once, on the triggering sample, which is itself not integrated.
                    // Integration starts on the next call, using this sample as lastTime and
                    // lastAxialGs. If liftoff comes on the very first call, preLaunchMeasurements
                    // is 0 and both float averages are NaN.
                    launchSiteTemperature = sumTemperature / preLaunchMeasurements;
                    launchSiteAltitude = BarometricAltitude(sumBaroAtm / preLaunchMeasurements);
                    // The offset is the average site temperature minus the standard temperature at
                    // site altitude, which is 59 less lapse rate times altitude. It must be set
                    // before the next line, because CompensatedBarometricAltitude reads it.
                    deltaTempFromStdAtm = launchSiteTemperature - (59 - launchSiteAltitude * stdAtmLapseRate);
                    launchSiteAltitudeCorrected = CompensatedBarometricAltitude(sumBaroAtm / preLaunchMeasurements);
                }
                else
                {
                    // Exactly 2 Gs counts as pre-launch. liftOffTime follows each such sample, so
                    // at liftoff it holds the time of the last quiet sample.
                    preLaunchMeasurements++;
                    sumBaroAtm += baroAtm;
                    sumTemperature += temperature;
                    liftOffTime = time;
                }
                lastTime = time;
                lastAxialGs = axialGs;
                lastTemperature = temperature;
                lastBaroAtm = baroAtm;
                answer = haveLiftoff;
            }

            return answer;
        }

        /// <summary>
        /// Uses the same offset formula as liftoff, but with a caller-given temperature and without
        /// storing the result.
        /// </summary>
        public Single CalcDeltaTempFromStdAtm(Single launchSiteTemp)
        {
            return launchSiteTemp - (59 - launchSiteAltitude * stdAtmLapseRate);
        }

        private Single deltaTempFromStdAtm;
        public Single DeltaTempFromStdAtm {
            get {return deltaTempFromStdAtm; }
            set 
            { 
                deltaTempFromStdAtm = value;
                // Recomputes the corrected site altitude from the pre-launch average pressure
                // using the new offset.
                launchSiteAltitudeCorrected = CompensatedBarometricAltitude(sumBaroAtm / preLaunchMeasurements);
            }
        }
        private Single launchSiteAltitude;
        public Single LaunchSiteAltitude { 
            get { return launchSiteAltitude; }
            set { launchSiteAltitude=value; }
        }
        private Single launchSiteAltitudeCorrected;
        public Single LaunchSiteAltitudeCorrected {
            get { return launchSiteAltitudeCorrected; }
            set { launchSiteAltitudeCorrected = value; }
        }
        private Single launchSiteTemperature;
        public Single LaunchSiteTemperature
        {
            // Returns the running average rather than the value stored at liftoff; the two differ
            // only if a false start later adds more pre-launch samples.
            get { return sumTemperature / preLaunchMeasurements; }
        }
        public Single LaunchSiteAtm
        {
            get { return sumBaroAtm / preLaunchMeasurements; }
        }

        private Single stdAtmLapseRate;
        private int preLaunchMeasurements;
        private Single sumBaroAtm;
        private Single sumTemperature;
        private Single maxBaroFt;
        public Single BarometricAltitude(Single barometricAtm)
        {
            // Standard-atmosphere pressure altitude with pressure in atmospheres: 1 atm gives 0,
            // and lower pressure gives a positive height.
            return (1 - (Single)Math.Pow(barometricAtm, 0.190263)) * 288.15F / 0.00198122F;
        }
        public Single CompensatedBarometricAltitude(Single barometricAtm) 
        {
            Single Zi = BarometricAltitude(barometricAtm);
            // Adds the temperature correction to Zi, with 519 - lapse * Zi the standard temperature
            // (deg R) at Zi. With a zero offset the log term vanishes and Zi is returned unchanged.
            return Zi + (deltaTempFromStdAtm / stdAtmLapseRate) * (Single)Math.Log(1 + (stdAtmLapseRate * Zi / (519 - stdAtmLapseRate * Zi)));
        }
    }
}
