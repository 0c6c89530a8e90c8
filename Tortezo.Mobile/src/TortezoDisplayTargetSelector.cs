/*
 * Picks the display target best suited to the running device by scoring each candidate. A matching
 * phone or tablet type adds 100, a matching OS adds 10 and a target that lists no OS adds 5. The
 * gap between the screen and target aspect ratios is then subtracted. The highest score wins, and
 * ties keep the earlier target.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;

using Tortezo.Mobile.Components;

namespace Tortezo.Mobile
{
    public class TortezoDisplayTargetSelector : IDisplayTargetSelectorService
    {
        /// <summary>
        /// These weights keep device type above OS; the ratio gap outweighs an OS difference of 5
        /// only when the ratios differ by more than 5.
        /// </summary>
        const int SCORE_DEVICE_TYPE = 100;
        const int SCORE_DEVICE_OS = 10;

        public DisplayTarget SelectBestTargetForCurrentDevice(List<DisplayTarget> targets)
        {
            if (targets == null || targets.Count == 0)
            {
                throw new Exception("You must define at least one target in your application!");
            }
            try
            {
                DisplayTarget bestTarget = null;
                double bestScore = double.MinValue;
                foreach (DisplayTarget candidate in targets)
                {
                    double candidateScore = GetScoreForTarget(candidate);
                    if (candidateScore > bestScore)
                    {
                        bestScore = candidateScore;
                        bestTarget = candidate;
                    }
                }
                return bestTarget;
            }
            catch (Exception ex)
            {
                // Any exception during scoring makes the first listed target the result.
                return targets.First();
            }
        }

        protected virtual double GetScoreForTarget(DisplayTarget target)
        {
            double score = 0;
            // Type d'appareil
            var deviceType = Device.Idiom;
            var OS = Device.OS;
            var currentScreenWidth = Xamarin.Forms.Application.Current.MainPage.Width;
            var currentScreenHeight = Xamarin.Forms.Application.Current.MainPage.Height;

            if (deviceType == TargetIdiom.Phone)
            {
                if (target.TargetedDevice == "phone")
                {
                    score += SCORE_DEVICE_TYPE;
                }
            }
            else if (deviceType == TargetIdiom.Tablet)
            {
                if (target.TargetedDevice == "tablet")
                {
                    score += SCORE_DEVICE_TYPE;
                }
            }

            if (target?.TargetedOS == null || target?.TargetedOS?.Count() == 0)
            {
                // 10 / 2 is integer division and gives 5, so a target with no OS restriction ranks
                // below one that names the current OS but above one that names only other systems.
                score += SCORE_DEVICE_OS / 2;
            }
            else
            {
                switch (OS)
                {
                    case TargetPlatform.Android:
                        if (target.TargetedOS.Contains("android"))
                        {
                            score += SCORE_DEVICE_OS;
                        }
                        break;
                    case TargetPlatform.iOS:
                        if (target.TargetedOS.Contains("ios"))
                        {
                            score += SCORE_DEVICE_OS;
                        }

                        break;
                }
            }

            // Respect du format
            var currentScreenRatio = currentScreenWidth / currentScreenHeight;
            var targetRatio = ((double)target.Width) / ((double)target.Height);

            var diffWithScreenRatio = Math.Abs(currentScreenRatio - targetRatio);


            // Example: a 375×667 screen (ratio 0.562) and a 320×568 target (ratio 0.563) cost
            // about 0.001, so an Android phone target on an Android phone scores about 109.999.
            score -= diffWithScreenRatio;

            return score;
        }
    }

}
