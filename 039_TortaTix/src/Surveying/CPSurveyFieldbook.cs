/*
 * Holds a survey fieldbook's sessions, traverses and radial shots, and turns the sightings stored
 * in its sessions into averaged observations, sketch coordinates and intersection or resection
 * points. The angular and linear pipelines each walk every session's stations and sighted points,
 * stamp each sighted point with its session's equipment, build one record per reading, group the
 * records into means and, when LSM parameters ask for equipment standard deviations, merge the
 * per-equipment groups by inverse-variance weighting. CalculateGraphViewCordinates chains
 * GetInformedStations, both mean calculations, GetStationsReferences and GetMeanDistance to spread
 * positions outward from stations with known coordinates. Forward and backward intersections work
 * from coordinates the caller supplies by name and report problems as de-duplicated messages.
 * Binary serialization writes and reads the fields in one fixed order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SysaNix;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Surveying.Configurations;
using TortaTix.Surveying.Coordinates;
using TortaTix.Surveying.Intersections;
using System.Linq;

namespace TortaTix.Surveying
{
    /// <summary>
    /// Fieldbook object whose session collection is the source for every averaging, coordinate and
    /// intersection calculation in this class; the traverse and radial-shot collections are only
    /// created and serialized here.
    /// </summary>
    public class CPSurveyFieldbook : CPObject
    {
        #region Constructors
        /// <summary>
        /// Creates empty collections, giving the traverse and radial-shot collections this
        /// fieldbook as their owner, and defaults to a complete fieldbook measured with a total
        /// station; the parent is stored but no calculation here reads it.
        /// </summary>
        public CPSurveyFieldbook(CPObject parent) : base(ObjectType.Undefined, 1)
        {
            SurveySessions = new CPSurveySessionCollection();
            Traverses = new CPSurveyTraverseCollection(this);
            RadialShots = new CPSurveyRadialShotsCollection(this);
            FieldBookType = FieldbookType.Complete;
            EquipmentType = EquipmentType.TotalStation;
            Parent = parent;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the FieldbookType
        /// </summary>
        public FieldbookType FieldBookType { get; set; }
         /// <summary>
        /// Gets or sets the EquipmentType
        /// </summary>
        public EquipmentType EquipmentType { get; set; }
        /// <summary>
        /// Gets the Sessions Collection
        /// </summary>
        public CPSurveySessionCollection SurveySessions { get; private set; }
        /// <summary>
        /// Gets the CPSurveyTraverseCollection
        /// </summary>
        public CPSurveyTraverseCollection Traverses { get; private set; }
        /// <summary>
        /// Gets the CPSurveyRadialShotsCollection
        /// </summary>
        public CPSurveyRadialShotsCollection RadialShots { get; private set; }
        #endregion
        #region Public Methods

        /// <summary>
        /// Collects the stations that can seed a sketch: a station qualifies when its point is
        /// valid and it has a backsight, and it yields one informed station carrying that
        /// backsight's name. Stations are visited session by session, so a station name repeated in
        /// several sessions can give several entries.
        /// </summary>
        private CPSurveyInformedStationCollection GetInformedStations()
        {
            var stations = new CPSurveyInformedStationCollection();
            foreach (var session in SurveySessions)
            {
                foreach (var station in session.Stations)
                {
                    // Stations without valid coordinates cannot anchor position propagation, so
                    // they are dropped before the backsight lookup.
                    if (!station.Point.IsValid()) continue;
                    var sighted = station.SightedPoints.FindByType(SightType.BackSight);
                    if (sighted != null)
                    {
                        var pt = new CPSurveyInformedStation(station)
                        {
                            BackSightName = sighted.Name
                        };
                        stations.Add(pt);
                    }
                }

            }
            return stations;
        }

        /// <summary>
        /// Searches sessions in order and returns the point of the first station with this name
        /// whose point is valid; a same-named station with an invalid point is passed over, so a
        /// later valid one can still be found. Returns null when nothing matches.
        /// </summary>
        public CPPoint3D GetStationPosition(string stationName)
        {
            foreach (CPSurveySession session in SurveySessions)
            {
                foreach (CPSurveyStation station in session.Stations)
                {
                    if (station.Name == stationName && station.Point.IsValid())
                    {
                        return station.Point;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the back azimuth of the first station that has the given name, a valid back
        /// azimuth and a backsight named backsightName; a station failing the backsight name check
        /// does not end the search. Returns null when no station passes all three tests.
        /// </summary>
        public CPAzimuth GetStationBackAzimuth(string stationName, string backsightName)
        {
            foreach (CPSurveySession session in SurveySessions)
            {
                foreach (CPSurveyStation station in session.Stations)
                {
                    if (station.Name == stationName && station.BackAzimuth.IsValid())
                    {
                        CPSurveySightedPoint sighted = station.SightedPoints.FindByType(SightType.BackSight);
                        if (sighted != null && sighted.Name == backsightName)
                        {
                            return station.BackAzimuth;
                        }
                    }
                }
            }
            return null;

        }

        /// <summary>
        /// Runs each sighted point's description through the code table and writes back any
        /// non-null replacement, returning true when at least one description changed. The foreach
        /// casts every sighted point to CPSurveySightedPointTS, so any other sighted-point type in
        /// a station raises an InvalidCastException.
        /// </summary>
        public bool ReplaceDescriptionCodes(CPDescriptionCodeCollection codes)
        {

            bool replaced = false;
            foreach (CPSurveySession session in SurveySessions)
            {

                foreach (CPSurveyStation station in session.Stations)
                {
                    foreach (CPSurveySightedPointTS sighted in station.SightedPoints)
                    {
                        string repcode = codes.ReplaceCode(sighted.Description);
                        if (repcode != null)
                        {
                            sighted.Description = repcode;
                            replaced = true;
                        }
                    }

                }
            }
            return replaced;

        }

        /// <summary>
        /// Hands the same collimation tolerance, equipment and distance tolerance to every
        /// station's sighted-point collection, so all readings in the fieldbook are checked against
        /// one set of limits whichever session took them.
        /// </summary>
        public void SetErrorProperties(CPAngle collimationTolerance, CPEquipment equipment,double horizontalDistanceTolerance)
        {
            foreach (CPSurveySession session in SurveySessions)
            {
                foreach (CPSurveyStation station in session.Stations)
                {
                    station.SightedPoints.SetEC(collimationTolerance);
                    station.SightedPoints.SetDHxC(equipment, horizontalDistanceTolerance);
                }
            }
        }
#region Calculate
        /// <summary>
        /// Builds one mean per backsight–station–foresight triple, and per equipment serial too
        /// when LsmParam.UseEquipmentSD is set, from the readings made by CalculateAngularReadings.
        /// Each mean's angle list is refilled from every matching reading and reduced by
        /// CalculateArithmeticMean; with equipment standard deviations on, the per-equipment means
        /// of a triple are then merged by CalculateAngularWeightedMean. A null LsmParam behaves
        /// like UseEquipmentSD being off. An exception inside the try makes the method return null,
        /// which CalculateGraphViewCordinates tests for.
        /// </summary>
        public CPMeanAngularReadingCollection CalculateAngularMeans(CPParametersLSM LsmParam)
        {
            // Readings are built before the try, so an exception while building them reaches the
            // caller instead of turning into a null result.
            var angularReadingList = CalculateAngularReadings();
            try
            {
                IEnumerable<CPMeanAngularReading> angularMeanDistList;
                // The grouping key decides how many means exist: with equipment standard
                // deviations a triple observed with two instruments yields two means, otherwise
                // one. Which keys count as equal is decided by the two comparers passed to
                // Distinct.
                if (LsmParam != null && LsmParam.UseEquipmentSD == true)
                {
                    angularMeanDistList = angularReadingList.Select((angularReading) => new CPMeanAngularReading(
                            angularReading.BackSightName, angularReading.StationName, angularReading.ForeSightName, angularReading.Equipment))
                            .Distinct(SightedPointAngleEqpComparer.Default);
                }
                else
                {
                    angularMeanDistList = angularReadingList.Select((angularReading) => new CPMeanAngularReading(
                        angularReading.BackSightName, angularReading.StationName, angularReading.ForeSightName))
                        .Distinct(SightedPointAngleComparer.Default);
                }

                CPMeanAngularReadingCollection angularMeanCollection = new CPMeanAngularReadingCollection();
                // The Select creates new mean objects each time it is enumerated, so the distinct
                // means are materialised once and those same objects are filled and returned.
                angularMeanCollection.AddRange(angularMeanDistList.ToList());
                foreach (var mean in angularMeanCollection)
                {
                    // Clearing first makes the list hold exactly the angles, in radians, of the
                    // readings that match this mean's key.
                    mean.HorizontalAngles.Clear();
                    IEnumerable<CPAngularReading> rangularReadingArray;
                    if (LsmParam != null && LsmParam.UseEquipmentSD == true)
                    {
                        // With equipment separation the filter also compares serial numbers,
                        // matching the key used for Distinct; otherwise readings from every
                        // instrument for the triple land in the same mean.
                        rangularReadingArray = angularReadingList.Where((reader1) => ((reader1.BackSightName == mean.BackSightName && reader1.StationName == mean.StationName &&
                                                          reader1.ForeSightName == mean.ForeSightName))
                                                          && reader1.Equipment.SerialNumber == mean.Equipment.SerialNumber);
                    }
                    else
                    {
                        rangularReadingArray = angularReadingList.Where((reader1) => (reader1.BackSightName == mean.BackSightName && reader1.StationName == mean.StationName &&
                                                             reader1.ForeSightName == mean.ForeSightName));
                    }
                    // Example: two readings of 0.7854 and 0.7856 rad for the same triple give a
                    // two-value list that CalculateArithmeticMean then reduces for this mean.
                    foreach (var rangularReading in rangularReadingArray)
                    {
                        mean.HorizontalAngles.Add(rangularReading.HorizontalAngle.Radian);
                    }
                }
                foreach (var item in angularMeanCollection)
                {
                    item.CalculateArithmeticMean(LsmParam);
                }

                // Merging runs after every arithmetic mean exists because the weighting reads each
                // mean's HorizontalAngle and StandardError.
                if (LsmParam != null && LsmParam.UseEquipmentSD == true)
                {
                    CalculateAngularWeightedMean(angularMeanCollection);
                }

                return angularMeanCollection;
            }
            catch (Exception exception)
            {

            }
            return null;
        }

        /// <summary>
        /// Turns each station's sightings into horizontal angles measured from the backsight.
        /// Sighted points are walked in stored order; a backsight reading becomes the reference,
        /// and each later foresight or auxiliary reading pairs with the most recent backsight
        /// before it. A foresight listed before any backsight is dropped, and a later backsight
        /// replaces the reference for the sightings that follow it.
        /// </summary>
        private List<CPAngularReading> CalculateAngularReadings()
        {
            var angularReadingList = new List<CPAngularReading>();
            foreach (CPSurveySession session in SurveySessions)
            {
                foreach (var station in session.Stations)
                {
                    CPSurveySightedPoint backSightObj = null;

                    foreach (var sightedPoint in station.SightedPoints)
                    {
                        // Stamps the session's equipment onto every sighted point, including those
                        // skipped below; the reading takes it from the point so that equipment
                        // grouping sees the instrument that made the shot.
                        sightedPoint.Equipment = session.Equipment;
                        // PositiveInfinity marks a sighting without a direct horizontal angle;
                        // such a sighting neither becomes the reference backsight nor produces a
                        // reading.
                        if (sightedPoint.DirectHorizontalAngle.Radian != double.PositiveInfinity)
                        {
                            if (sightedPoint.TypeOfSight == SightType.BackSight)
                            {
                                backSightObj = sightedPoint;
                            }
                            else if (sightedPoint.TypeOfSight == SightType.ForeSight || sightedPoint.TypeOfSight == SightType.Auxiliary)
                            {
                                if (backSightObj != null)
                                {
                                    var angularReading = new CPAngularReading();
                                    angularReading.StationName=station.Name ;
                                    angularReading.BackSightName =backSightObj.Name;
                                    // Both directions are averages over the sighted point's
                                    // readings, and CalculateHorizontalAngle derives the station
                                    // angle from the pair together with TypeOfReading.
                                    angularReading.HorizontalBackSightAngle.Radian = backSightObj.GetAverageHorizontalAngle();
                                    angularReading.ForeSightName=sightedPoint.Name ;
                                    angularReading.TypeOfReading = sightedPoint.TypeOfReading;
                                    angularReading.Equipment = sightedPoint.Equipment;
                                    angularReading.HorizontalForeSightAngle.Radian = sightedPoint.GetAverageHorizontalAngle();
                                    angularReading.CalculateHorizontalAngle();
                                    angularReadingList.Add(angularReading);
                                }
                            }
                        }
                    }
                }
            }
            return angularReadingList;
        }

        /// <summary>
        /// Calculate angular weighted mean
        /// </summary>
        private void CalculateAngularWeightedMean(CPMeanAngularReadingCollection angularMeans)
        {
            // Working on a copy lets the input collection be cleared and then refilled with the
            // merged results.
            CPMeanAngularReadingCollection clonedReadings = new CPMeanAngularReadingCollection();
            clonedReadings.AddRange(angularMeans);
            angularMeans.Clear();

            // Each pass takes the first remaining mean, finds every later one with the same
            // triple, merges them into it and removes the whole group, so the loop ends once the
            // copy is empty.
            while (clonedReadings.Count > 0)
            {
                CPMeanAngularReading reading = clonedReadings[0];
                List<int> indexList = new List<int>();
                indexList.Add(0);

                for (int index = 1; index < clonedReadings.Count; index++)
                {
                    CPMeanAngularReading item = clonedReadings[index];
                    // Equipment is not part of this match, which is how means kept apart per
                    // instrument get combined here.
                    if (reading.BackSightName == item.BackSightName && reading.StationName == item.StationName && reading.ForeSightName == item.ForeSightName)
                    {
                        indexList.Add(index);
                    }
                }
                if (indexList.Count > 1)
                {
                    // sigma0 is the a-priori unit standard deviation; fixed at 1 it makes each
                    // weight simply the inverse square of the mean's standard error.
                    double sigma0 = 1.0;
                    double sigmaZSquare = sigma0 * sigma0;
                    double weightSum = 0.0;
                    double productSum = 0.0;

                    for (int index = 0; index < indexList.Count; index++)
                    {
                        CPMeanAngularReading item = clonedReadings[indexList[index]];
                        
                             // Each grouped mean needs a positive, finite StandardError for its
                             // weight to be meaningful.
                             var weight = sigmaZSquare / (item.StandardError * item.StandardError);
                             weightSum += weight;
                             productSum += weight * item.HorizontalAngle.Radian;
                    }
                    var productAngularMean = productSum / weightSum;
                    var sigma = sigma0 / Math.Sqrt(weightSum);
                    // The merged values are written into the group's first mean, which is the one
                    // kept in the output.
                    reading.HorizontalAngle.Radian = productAngularMean;
                    reading.StandardError = sigma;

                    // Removing from the highest index down keeps the lower indices in indexList
                    // pointing at the right entries; index 0 stays for the removal after the add.
                    for (int index = indexList.Count - 1; index > 0; index--)
                    {
                        clonedReadings.RemoveAt(indexList[index]);
                    }
                }
                angularMeans.Add(reading);
                clonedReadings.RemoveAt(0);
            }
        }
        #endregion

       
        #region Calculate Linear

        /// <summary>
        /// Produces horizontal distance and height-difference means in two stages. First, readings
        /// from CalculateLinearReadings are grouped per directed station–foresight pair, and per
        /// equipment serial when LsmParam.UseEquipmentSD is set, into intermediateLinearMeans,
        /// which is replaced with a new collection on every call and handed back to the caller.
        /// Second, those directed means are folded into one mean per unordered pair, with
        /// reverse-direction height differences negated, and averaged again; per-equipment results
        /// may then be merged by CalculateLinearElevationWeightedMean. Returns null if any step
        /// inside the try throws.
        /// </summary>
        public CPMeanLinearReadingCollection CalculateLinearMeans(CPParametersLSM LsmParam,ref CPMeanLinearReadingCollection intermediateLinearMeans,
                                                                    bool calculateErrors = true)
        {
            intermediateLinearMeans = new CPMeanLinearReadingCollection();

            // Reading construction happens before the try, so its exceptions reach the caller;
            // with LsmParam set, calculateErrors false gives zero standard errors instead of
            // computed ones.
            var linearReadingList = CalculateLinearReadings(LsmParam, calculateErrors);
            CPMeanLinearReadingCollection finalLinearMeans = null;

            try
            {
                IEnumerable<CPMeanLinearReading> distinctReadingList;
                // Each distinct mean is built from the first reading with its key and carries that
                // reading's sight type; which fields make two keys equal is up to the comparer,
                // while the filter below compares station, foresight and optionally serial.
                if (LsmParam != null && LsmParam.UseEquipmentSD == true)
                {
                    distinctReadingList = linearReadingList.Select(linearReading => new CPMeanLinearReading(linearReading.StationName,
                            linearReading.ForeSightName, linearReading.Equipment, linearReading.TypeOfSight))
                            .Distinct(SightedPointLinearEqpComparer.Default);
                }
                else
                {
                    distinctReadingList = linearReadingList.Select(linearReading => new CPMeanLinearReading(linearReading.StationName,
                            linearReading.ForeSightName, linearReading.TypeOfSight))
                            .Distinct(SightedPointLinearComparer.Default);
                }

                // Materialising matters because the Select makes new mean objects on each
                // enumeration; the objects that get filled and averaged must be the ones kept in
                // intermediateLinearMeans.
                var meanList = distinctReadingList.ToList();
                intermediateLinearMeans.AddRange(meanList);

                foreach (var mean in intermediateLinearMeans)
                {
                    mean.HorizontalDistances.Clear();
                    mean.DeltaElevations.Clear();
                    IEnumerable<CPLinearReading> elements;
                    if (LsmParam != null && LsmParam.UseEquipmentSD == true)
                    {
                        elements = linearReadingList.Where(linearReading =>
                                   (linearReading.StationName == mean.StationName && linearReading.ForeSightName == mean.ForeSightName) &&
                                   (linearReading.Equipment.SerialNumber == mean.Equipment.SerialNumber));
                    }
                    else
                    {
                        elements = linearReadingList.Where(linearReading =>
                                   (linearReading.StationName == mean.StationName && linearReading.ForeSightName == mean.ForeSightName));
                    }
                    
                    // Each reading contributes its distance and height difference with weights
                    // 1/σ² and products w·value. PositiveInfinity in any of the four values marks
                    // a measurement or error that was missing, so an unusable distance does not
                    // block the height difference and vice versa.
                    foreach (var linearReading in elements)
                    {
                        double weightDist = double.PositiveInfinity;
                        double weightDistDist = double.PositiveInfinity;
                        double weightDistElev = double.PositiveInfinity;
                        double productDistElev = double.PositiveInfinity;
                        if (linearReading.HorizontalDistance != double.PositiveInfinity &&
                            linearReading.DistanceStandardError != double.PositiveInfinity)
                        {
                            // Example: a distance of 120.000 with σ 0.004 weighs 1/0.000016 =
                            // 62,500 and adds 7,500,000 to the weighted distance product.
                            weightDist = 1 / (linearReading.DistanceStandardError *
                                          linearReading.DistanceStandardError);
                            weightDistDist = weightDist * linearReading.HorizontalDistance;
                        }
                        if (linearReading.DeltaElevation != double.PositiveInfinity &&
                            linearReading.DeltaElevStandardError != double.PositiveInfinity)
                        {
                            weightDistElev = 1 / (linearReading.DeltaElevStandardError *
                                            linearReading.DeltaElevStandardError);
                            productDistElev = weightDistElev * linearReading.DeltaElevation;
                        }
                        mean.Add(linearReading.HorizontalDistance, linearReading.DeltaElevation,
                                 weightDist, weightDistDist, weightDistElev, productDistElev);

                        // The mean keeps the standard errors of the last reading added, and these
                        // are in place when the distance and height means are calculated below.
                        mean.DistanceStandardError = linearReading.DistanceStandardError;
                        mean.DeltaElevStandardError = linearReading.DeltaElevStandardError;
                    }
                }
                
                foreach (CPMeanLinearReading mean in intermediateLinearMeans)
                {
                    // The same two averaging methods run here with false on directed means and
                    // again with true on the unordered-pair means.
                    mean.CalculateDistanceMean(LsmParam,false);
                    mean.CalculateDeltaElevationMean(LsmParam,false);
                }
                // Second stage: one final mean per station pair, whichever end observed it,
                // created from the first reading of that pair and oriented like it.
                finalLinearMeans = new CPMeanLinearReadingCollection();               
                foreach (CPLinearReading linearReading in linearReadingList)
                {
                    // CalculateLinearReadings keeps only these three sight types, so this test
                    // passes every reading it produced.
                    if (linearReading.TypeOfSight == SightType.ForeSight || linearReading.TypeOfSight == SightType.BackSight ||
                        linearReading.TypeOfSight == SightType.Auxiliary)
                    {
                        var found = false;
                        foreach (CPMeanLinearReading mean in finalLinearMeans)
                        {
                            // Without equipment separation any instrument matches, so one final
                            // mean covers the pair across all equipment.
                            bool isSameEqptRead = true;
                            if (LsmParam != null && LsmParam.UseEquipmentSD == true)
                            {
                                isSameEqptRead = mean.Equipment.SerialNumber == linearReading.Equipment.SerialNumber;
                            }
                            // Example: readings A→B and later B→A both match the final mean
                            // created for A→B, so the pair gets just one mean.
                            if (((mean.StationName == linearReading.StationName && mean.ForeSightName == linearReading.ForeSightName) ||
                                    (mean.StationName == linearReading.ForeSightName && mean.ForeSightName == linearReading.StationName)) && isSameEqptRead)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {                            
                            // The final mean takes the reading's equipment even when equipment is
                            // not part of the match.
                            var mean = new CPMeanLinearReading(linearReading.StationName,
                                                linearReading.ForeSightName, linearReading.Equipment, linearReading.TypeOfSight);
                            finalLinearMeans.Add(mean);
                        }
                    }
                }

                // Each final mean is rebuilt from directed intermediate means rather than raw
                // readings, so each directed average counts once however many readings formed it.
                foreach (CPMeanLinearReading mean in finalLinearMeans)
                {
                    mean.HorizontalDistances.Clear();
                    mean.DeltaElevations.Clear();
                    IEnumerable<CPMeanLinearReading> allMeans;
                    if (LsmParam != null && LsmParam.UseEquipmentSD == true)
                    {
                        allMeans = intermediateLinearMeans.Where(linearReading => ((linearReading.StationName == mean.StationName &&
                            linearReading.ForeSightName == mean.ForeSightName) ||
                            (linearReading.StationName == mean.ForeSightName && linearReading.ForeSightName == mean.StationName)) &&
                            (linearReading.Equipment.SerialNumber == mean.Equipment.SerialNumber));
                    }
                    else
                    {
                        allMeans = intermediateLinearMeans.Where(linearReading => (linearReading.StationName == mean.StationName &&
                           linearReading.ForeSightName == mean.ForeSightName) ||
                           (linearReading.StationName == mean.ForeSightName && linearReading.ForeSightName == mean.StationName));                                                           
                    }

                    // Means whose names match in neither order were filtered out above, so each
                    // item falls into one of the two orientation cases.
                    foreach (CPMeanLinearReading item in allMeans)
                    {
                        double weightDist = double.PositiveInfinity;
                        double weightDistDist = double.PositiveInfinity;
                        double weightDistElev = double.PositiveInfinity;
                        double productDistElev = double.PositiveInfinity;
                        if (item.HorizontalDistance != double.PositiveInfinity &&
                            item.DistanceStandardError != double.PositiveInfinity)
                        {
                            weightDist = 1 / (item.DistanceStandardError *
                                          item.DistanceStandardError);
                            weightDistDist = weightDist * item.HorizontalDistance;
                        }
                        if (item.DeltaElevation != double.PositiveInfinity &&
                            item.DeltaElevStandardError != double.PositiveInfinity)
                        {
                            weightDistElev = 1 / (item.DeltaElevStandardError *
                                                  item.DeltaElevStandardError);
                            productDistElev = weightDistElev * item.DeltaElevation;
                        }
                        // A directed mean with the same orientation is added unchanged.
                        if (item.StationName == mean.StationName && item.ForeSightName == mean.ForeSightName)
                        {
                            mean.Add(item.HorizontalDistance, item.DeltaElevation,
                                     weightDist, weightDistDist, weightDistElev, productDistElev);

                        }
                        // A directed mean observed from the other end is added with its height
                        // difference and weighted product negated, because the rise from B to A is
                        // the fall from A to B. Example: A→B +1.20 and B→A −1.18 enter the A→B
                        // mean as +1.20 and +1.18, with distances added unchanged.
                        if (item.StationName == mean.ForeSightName && item.ForeSightName == mean.StationName)
                        {
                            mean.Add(item.HorizontalDistance, -item.DeltaElevation,
                                     weightDist, weightDistDist, weightDistElev, -productDistElev);
                        }
                        // As in the first stage, the last contributing mean's standard errors
                        // remain on the final mean when it is averaged.
                        mean.DistanceStandardError = item.DistanceStandardError;
                        mean.DeltaElevStandardError = item.DeltaElevStandardError;
                    }
                }

                foreach (var item in finalLinearMeans)
                {
                    // Averaging with true gives the pair-level values that GetMeanDistance and the
                    // equipment merge read.
                    item.CalculateDistanceMean(LsmParam, true);
                    item.CalculateDeltaElevationMean(LsmParam, true);
                }
                // The equipment merge needs finite standard errors on every grouped mean; an
                // infinite one throws, and the catch below turns that into a null result.
                if (LsmParam != null && LsmParam.UseEquipmentSD == true)
                {
                    CalculateLinearElevationWeightedMean(finalLinearMeans);
                }
                return finalLinearMeans;
            }
            catch (Exception exception)
            {

            }
            return null;
        }

        /// <summary>
        /// Turns each backsight, foresight and auxiliary sighting into a horizontal distance and a
        /// height difference, using the session equipment's zenith orientation and telescope height
        /// and the station's instrument height. Sightings whose horizontal distance comes back as
        /// PositiveInfinity are dropped, so each returned reading has a distance. Standard errors
        /// are filled only when LsmParam is non-null: computed from equipment and parameters when
        /// calculateErrors is true, zero otherwise.
        /// </summary>
        private List<CPLinearReading> CalculateLinearReadings(CPParametersLSM LsmParam,bool calculateErrors=true)
        {
            var linearReadingList = new List<CPLinearReading>();
            foreach (CPSurveySession session in SurveySessions)
            {
                foreach (var station in session.Stations)
                {
                    foreach (CPSurveySightedPointTS sightedPoint in station.SightedPoints)
                    {
                        // Assigns the session's equipment to every sighted point, including types
                        // that are not turned into readings.
                        sightedPoint.Equipment = session.Equipment;
                        if (sightedPoint.TypeOfSight == SightType.BackSight ||
                            sightedPoint.TypeOfSight == SightType.ForeSight ||
                            sightedPoint.TypeOfSight == SightType.Auxiliary)
                        {
                            var linearReading = new CPLinearReading();
                            linearReading.StationName= station.Name;
                            linearReading.ForeSightName=sightedPoint.Name;
                            linearReading.Equipment = sightedPoint.Equipment;
                            linearReading.TypeOfSight = sightedPoint.TypeOfSight;                            
                            var telescopeZenitOrientation = session.Equipment.IsZenithal;
                            // A missing telescope height is passed on as PositiveInfinity, the
                            // value these calculations use for an absent measurement.
                            double telescopeLevelHeight = session.Equipment.TelescopeHeight == null?double.PositiveInfinity : session.Equipment.TelescopeHeight.Value;
                            double tripodHeight = station.InstrumentHeight;

                            // The horizontal distance comes first because the height difference
                            // and both standard errors are derived only when it exists, and the
                            // errors take it as input.
                            linearReading.HorizontalDistance = sightedPoint.GetHorizontalDistance(telescopeZenitOrientation, telescopeLevelHeight);
                            if (linearReading.HorizontalDistance != double.PositiveInfinity)
                            {
                                linearReading.DeltaElevation =
                                sightedPoint.CalculateHeightDifference(tripodHeight, telescopeZenitOrientation,
                                                                       telescopeLevelHeight);

                                if (LsmParam != null)
                                {
                                    if (calculateErrors)
                                    {
                                        linearReading.DistanceStandardError = sightedPoint.DistanceStandardError(linearReading.HorizontalDistance,
                                                                                                             session.Equipment,
                                                                                                             LsmParam);
                                        linearReading.DeltaElevStandardError = sightedPoint.DeltaElevationStandardError(linearReading.HorizontalDistance,
                                                                            telescopeZenitOrientation, session.Equipment, LsmParam);
                                    }
                                    else
                                    {
                                        // Zero errors are set when the caller passes parameters
                                        // but asks for no error computation.
                                        linearReading.DistanceStandardError = 0;
                                        linearReading.DeltaElevStandardError = 0;
                                    }
                                }

                                linearReadingList.Add(linearReading);
                            }
                        }
                    }
                }
            }
            return linearReadingList;
        }

        /// <summary>
        /// Merges final means whose station and foresight names match in the same order into one
        /// inverse-variance weighted distance and one weighted height difference, each with its own
        /// error 1/√Σw, keeping first-appearance order and leaving unmatched means as they were.
        /// Example: 100.00 with σ 0.01 and 100.03 with σ 0.02 weigh 10,000 and 2,500 and merge to
        /// 100.006 with σ about 0.0089.
        /// </summary>
        private void CalculateLinearElevationWeightedMean(CPMeanLinearReadingCollection finalMeans)
        {
            CPMeanLinearReadingCollection clonedMeans = new CPMeanLinearReadingCollection();
            clonedMeans.AddRange(finalMeans);
            finalMeans.Clear();
            while (clonedMeans.Count > 0)
            {
                CPMeanLinearReading reading = clonedMeans[0];

                List<int> indexList = new List<int>();
                indexList.Add(0);

                for (int index = 1; index < clonedMeans.Count; index++)
                {
                    CPMeanLinearReading item = clonedMeans[index];
                    // Only this orientation is compared, so a mean stored as B→A is not grouped
                    // with one stored as A→B.
                    if (reading.StationName == item.StationName && reading.ForeSightName == item.ForeSightName)
                    {
                        indexList.Add(index);
                    }
                }
                if (indexList.Count > 1)
                {
                    double sigma0 = 1.0;

                    double sigmaZSquare = sigma0 * sigma0;
                    double weightDistSum = 0.0;
                    double productDistSum = 0.0;
                    double weightDeltaElevSum = 0.0;
                    double productDeltaElevSum = 0.0;

                    for (int index = 0; index < indexList.Count; index++)
                    {
                        CPMeanLinearReading item = clonedMeans[indexList[index]];
                        // A group member with an infinite error cannot be weighted, so the whole
                        // calculation is abandoned with an exception.
                        if (item.DistanceStandardError == double.PositiveInfinity ||
                            item.DeltaElevStandardError == double.PositiveInfinity)
                        {
                            throw new Exception("Invalid Standard error has encountered");
                        }
                        else
                        {
                            double weightHrzDistance = sigmaZSquare / (item.DistanceStandardError * item.DistanceStandardError);
                            weightDistSum += weightHrzDistance;
                            productDistSum += weightHrzDistance * item.HorizontalDistance;

                            double weightDeltaElev = sigmaZSquare / (item.DeltaElevStandardError * item.DeltaElevStandardError);
                            weightDeltaElevSum += weightDeltaElev;
                            productDeltaElevSum += weightDeltaElev * item.DeltaElevation;
                        }
                    }
                    // Distance and height difference use separate weights, so a pair can end with
                    // a tightly fixed distance and a looser height difference.
                    double productDistMean = productDistSum / weightDistSum;
                    var sigmaDist = sigma0 / Math.Sqrt(weightDistSum);
                    double productElevMean = productDeltaElevSum / weightDeltaElevSum;
                    var sigmaElev = sigma0 / Math.Sqrt(weightDeltaElevSum);

                    reading.HorizontalDistance = productDistMean;
                    reading.DistanceStandardError = sigmaDist;
                    reading.DeltaElevation = productElevMean;
                    reading.DeltaElevStandardError = sigmaElev;

                    // The same descending removal as in the angular merge keeps the stored indices
                    // valid.
                    for (int index = indexList.Count - 1; index > 0; index--)
                    {
                        clonedMeans.RemoveAt(indexList[index]);
                    }
                }
                finalMeans.Add(reading);
                clonedMeans.RemoveAt(0);
            }
        }
#endregion

        /// <summary>
        /// Loads the equipment catalogue from the given file and swaps each session's equipment for
        /// the catalogue entry with the same type and serial number, so later calculations use the
        /// file's definition; sessions without a match keep their current equipment.
        /// </summary>
        public void CheckEquipments(string equipmentFilePath)
        {
            CPEquipmentCollection eqpCollection = CPEquipmentCollection.Load(equipmentFilePath);
            foreach (CPSurveySession session in SurveySessions)
            {
                var eqp = eqpCollection.FindByTypeAndSerial(session.Equipment.EquipmentType, session.Equipment.SerialNumber);
                if (eqp != null)
                {
                    session.Equipment = eqp;
                }
            }
        }

        /// <summary>
        /// Returns false at the first session whose equipment fails IsValidForStandardError and
        /// true otherwise, including when there are no sessions; the linear error calculations draw
        /// on exactly this session equipment.
        /// </summary>
        public bool ValidateForEquipments()
        {
            foreach(var session in SurveySessions)
            {
                var equipment = session.Equipment ;

                if(!equipment.IsValidForStandardError())
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Builds sketch coordinates by spreading positions outward from informed stations,
        /// appending one coordinate per placed point to stationCoordinateList and segments, as
        /// consecutive point pairs, to lines. Means are computed without LSM parameters.
        /// stationCoordinateList is filled only at the end, so an early return leaves it unchanged,
        /// though segments from earlier seeds stay in lines. Each seed from GetStationsReferences
        /// starts a network, and repeated passes over the angular means place new points by polar
        /// offset from placed stations until a pass places nothing.
        /// </summary>
        public void CalculateGraphViewCordinates(List<CPCoordinate> stationCoordinateList, List<CPTopographicPoint> lines, bool calculateLinearErrors)
        {
            CPSurveyInformedStationCollection informedStations = GetInformedStations();
            // Without a station that has both coordinates and a backsight there is nothing to
            // start from.
            if (informedStations.Count() == 0)
            { return; }

            //Calculate angular Means
            CPMeanAngularReadingCollection angularMeans = CalculateAngularMeans(null);
            if (angularMeans == null)
            { return; }

            //Calculate linear Means
            CPMeanLinearReadingCollection intermediateLinearMeans = null;
            CPMeanLinearReadingCollection linearMeans = CalculateLinearMeans(null, ref intermediateLinearMeans, calculateLinearErrors);
            if (linearMeans == null)
            { return; }

            //Calculate coordinates

            var calculatedInformedStations = new CPSurveyInformedStationCollection();

              
            
            CPSurveyInformedStation infoStation;
            // GetStationsReferences returns null once no informed station is left unused; flagging
            // seeds and reached stations as Used is what lets this loop finish.
            while ((infoStation = GetStationsReferences(informedStations)) != null)
            {
                               
                // A seed without a usable back azimuth ends the whole calculation before any
                // coordinate is written out.
                if (!infoStation.BackAzimuth.IsValid())
                {
                    var errorMessage = string.Format(CPSurveyingStringTable.Back_azimuth_for_the_station_named_0_not_found, infoStation.Name);
                    return;
                }

                // The seed enters the list of placed points; every angular mean is matched by name
                // against this list.
                CPSurveyInformedStation infoStationsClone = new CPSurveyInformedStation(infoStation);
                calculatedInformedStations.Add(infoStationsClone);
                // The seed handed back by GetStationsReferences carries the original's Guid, which
                // is how the real informed station is found and flagged.
                var realInformedStation = informedStations.FindStationByGuid(infoStation.Guid);
                realInformedStation.Flag = FlagType.Used;

                bool bAllUsed = false;
                // Full passes over the angular means repeat while the last pass placed a point,
                // because a point placed late in a pass can make earlier means usable.
                while (!bAllUsed)
                {
                    bAllUsed = true;
                    foreach (CPMeanAngularReading angularRead in angularMeans)
                    {
                        bool bStation = false;
                        bool bSightedPoint = false;
                        // Only means whose occupied station is already placed can be used; the
                        // backsight and foresight lookups show which end, if any, is still
                        // unknown.
                        CPTopographicPoint pTopoStation = calculatedInformedStations.FindStation(angularRead.StationName);
                        if (pTopoStation != null)
                        {
                            CPTopographicPoint pTopoBackSight = calculatedInformedStations.FindStation(angularRead.BackSightName);
                            bStation = (pTopoBackSight != null);
                            CPTopographicPoint pTopoForeSight = calculatedInformedStations.FindStation(angularRead.ForeSightName);
                            bSightedPoint = (pTopoForeSight != null);
                            // With all three points placed the mean adds no position, only a
                            // station–foresight segment if none exists yet.
                            if (bStation && bSightedPoint)
                            {                                
                                bool bFound = false;
                                // lines holds segments as consecutive pairs, so it is walked two
                                // entries at a time; endpoints within 1.5E-04 of the station and
                                // foresight, in either order, count as the same segment.
                                for (int i = 0; i < lines.Count; i += 2)
                                {
                                    CPPoint3D pt1 = lines[i].Point;
                                    CPPoint3D pt2 = lines[i + 1].Point;
                                    if ((pt1.GetDistance(pTopoStation.Point) < 1.5E-04 && pt2.GetDistance(pTopoForeSight.Point) < 1.5E-04) ||
                                        (pt2.GetDistance(pTopoStation.Point) < 1.5E-04 && pt1.GetDistance(pTopoForeSight.Point) < 1.5E-04))
                                    {
                                        bFound = true;
                                        break;
                                    }
                                }
                                if (!bFound)
                                {
                                    lines.Add(pTopoStation);
                                    lines.Add(pTopoForeSight);
                                }
                            }
                            else
                            {
                                // dSignal is set by GetMeanDistance to −1 when the linear mean was
                                // stored from the other end, which flips the height difference to
                                // this direction.
                                double dDistValue = 0.0;
                                double dElevation = 0.0;
                                double dSignal = 1.0;
                                var pTopoStationNew = new CPSurveyInformedStation(infoStation); 
                                if (bStation && !bSightedPoint)
                                {
                                    // Foresight unknown: its direction is the azimuth to the
                                    // placed backsight plus the mean horizontal angle. A pair
                                    // without a linear mean is skipped and does not trigger
                                    // another pass.
                                    if (!GetMeanDistance(linearMeans, angularRead.StationName, angularRead.ForeSightName, ref dDistValue, ref dElevation, ref dSignal))
                                    {
                                        continue;
                                    }
                                    // Example: an azimuth of 0.5 rad toward the backsight and a
                                    // mean angle of 1.2 rad give 1.7 rad toward the foresight, and
                                    // the new point is built from the station point, that azimuth
                                    // and the mean distance.
                                    CPAzimuth azimuth = new CPAzimuth(pTopoStation.Point, pTopoBackSight.Point);
                                    double newElevation = double.PositiveInfinity;
                                    // Elevation stays PositiveInfinity when the mean has no height
                                    // difference or the station has no Z; otherwise Z changes by
                                    // the signed difference, e.g. station Z 100.00 and a reversed
                                    // mean of +2.50 give 97.50.
                                    if (dElevation != double.PositiveInfinity)
                                    {
                                        dElevation = dElevation * dSignal;
                                        if (pTopoStation.Z != null)
                                        {
                                            newElevation = (double)pTopoStation.Z + dElevation;
                                        }
                                    }
                                    pTopoStationNew.Name = angularRead.ForeSightName;
                                    pTopoStationNew.BackAzimuth = new CPAzimuth(azimuth.Radian + angularRead.HorizontalAngle.Radian);
                                    pTopoStationNew.InstrumentHeight = double.PositiveInfinity;
                                    pTopoStationNew.Point = new CPPoint3D(pTopoStation.Point, (double)pTopoStationNew.BackAzimuth, dDistValue);
                                    pTopoStationNew.Point.Z = newElevation;
                                    calculatedInformedStations.Add(pTopoStationNew);
                                    lines.Add(pTopoStation);
                                    lines.Add(pTopoStationNew);
                                }
                                else if (!bStation && bSightedPoint)
                                {
                                    // Backsight unknown: the direction toward it is the azimuth to
                                    // the placed foresight minus the horizontal angle, and its
                                    // distance comes from the station–backsight linear mean.
                                    if (!GetMeanDistance(linearMeans, angularRead.StationName, angularRead.BackSightName, ref dDistValue, ref dElevation, ref dSignal))
                                    {
                                        continue;
                                    }
                                    CPAzimuth azimuth = new CPAzimuth(pTopoStation.Point, pTopoForeSight.Point);
                                    double newElevation = double.PositiveInfinity;
                                    if (dElevation != double.PositiveInfinity)
                                    {
                                        dElevation = dElevation * dSignal;
                                        if (pTopoStation.Z != null)
                                        {
                                            newElevation = (double)pTopoStation.Z + dElevation;
                                        }
                                    }
                                    pTopoStationNew.Name = angularRead.BackSightName;
                                    pTopoStationNew.BackAzimuth = new CPAzimuth(azimuth.Radian - angularRead.HorizontalAngle.Radian);
                                    pTopoStationNew.InstrumentHeight = double.PositiveInfinity;
                                    pTopoStationNew.Point = new CPPoint3D(pTopoStation.Point, (double)pTopoStationNew.BackAzimuth, dDistValue);
                                    pTopoStationNew.Point.Z = newElevation;
                                    calculatedInformedStations.Add(pTopoStationNew);
                                    lines.Add(pTopoStation);
                                    lines.Add(pTopoStationNew);
                                }
                                else if (!bStation && !bSightedPoint)
                                {
                                    // Neither end placed: usable only when this mean's backsight
                                    // is the seed's backsight, in which case the seed's back
                                    // azimuth orients the angle; other such means wait for a later
                                    // pass or seed.
                                    if (!GetMeanDistance(linearMeans, angularRead.StationName, angularRead.ForeSightName, ref dDistValue, ref dElevation, ref dSignal))
                                    {
                                        continue;
                                    }
                                    CPAzimuth azimuth = new CPAzimuth();
                                    if (angularRead.BackSightName != infoStation.BackSightName)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        if (infoStation.BackAzimuth.IsValid())
                                        {
                                            azimuth = infoStation.BackAzimuth;
                                        }
                                        else
                                        {
                                            azimuth.Radian = 0.0;
                                        }
                                    }
                                    double newElevation = double.PositiveInfinity;
                                    if (dElevation != double.PositiveInfinity)
                                    {
                                        dElevation = dElevation * dSignal;
                                        if (pTopoStation.Z != null)
                                        {
                                            newElevation = (double)pTopoStation.Z + dElevation;
                                        }
                                    }
                                    pTopoStationNew.Name = angularRead.ForeSightName;
                                    pTopoStationNew.BackAzimuth = new CPAzimuth(azimuth.Radian + angularRead.HorizontalAngle.Radian);
                                    pTopoStationNew.InstrumentHeight = double.PositiveInfinity;
                                    pTopoStationNew.Point = new CPPoint3D(pTopoStation.Point, (double)pTopoStationNew.BackAzimuth, dDistValue);
                                    pTopoStationNew.Point.Z = newElevation;
                                    calculatedInformedStations.Add(pTopoStationNew);
                                    lines.Add(pTopoStation);
                                    lines.Add(pTopoStationNew);
                                }
                                // Any placement makes another pass necessary, since new points may
                                // complete other means.
                                bAllUsed = false;
                                // Flags the informed station matching the new point as Used. It is
                                // then not chosen later as a fresh start.
                                var stationBackSight = informedStations.FindStation(pTopoStationNew.Name);

                                if (stationBackSight != null)
                                {
                                    stationBackSight.Flag = FlagType.Used;
                                }

                            }
                        }
                    }
                }
            }
            // Every placed point, seed or propagated, becomes an output coordinate with its name,
            // description and point.
            foreach(CPSurveyInformedStation station in calculatedInformedStations)
            {
                var coordinate = new CPCoordinate(station.Name, station.Description, station.Point);
                stationCoordinateList.Add(coordinate);
            }
        }

        private CPCoordinate CreateCoordinate(string name, CPPoint3D point, CPSurveyStation station)
        {
            var coordinate = new CPCoordinate(name, "", point);
            coordinate.Reference = station;
            return coordinate;
        }

        /// <summary>
        /// Picks an unused informed station and prepares it as a seed: a new informed station with
        /// the original's Guid, then a search through same-named survey stations for a backsight or
        /// foresight aimed at another informed station with a valid point, whose name becomes the
        /// backsight name and whose direction becomes the back azimuth. Without such a sighting the
        /// seed keeps its own point, with a zero back azimuth if that was invalid, or is placed at
        /// the origin when its point is invalid. Returns null when no unused station remains.
        /// </summary>
        private CPSurveyInformedStation GetStationsReferences(CPSurveyInformedStationCollection infoStations)
        {
            var station = infoStations.FindUnused();
            if (station == null) return null;
            var infoStation = new CPSurveyInformedStation(station);
            // Restoring the Guid lets the caller find and flag the original through
            // FindStationByGuid.
            infoStation.Guid = station.Guid;
            foreach (var session in SurveySessions)
            {
                foreach (var surveyStation in session.Stations)
                {
                    if (surveyStation.Name == station.Name)
                    {
                        foreach (CPSurveySightedPointTS sightedPoint in surveyStation.SightedPoints)
                        {
                            // The first qualifying sighting in session and station order wins, so
                            // the back azimuth may point at a foresight rather than the backsight.
                            if (sightedPoint.TypeOfSight == SightType.BackSight || sightedPoint.TypeOfSight == SightType.ForeSight)
                            {
                                var sightStation = infoStations.FindStation(sightedPoint.Name);
                                if (sightStation != null)
                                {
                                    var point = sightStation.Point;
                                    if (point.IsValid())
                                    {
                                        infoStation.Name = surveyStation.Name;
                                        infoStation.BackSightName = sightedPoint.Name;
                                        // The station's own point is copied, so that later edits to
                                        // the sketch do not move the informed station.
                                        infoStation.Point = new CPPoint3D(station.Point);
                                        infoStation.BackAzimuth = new CPAzimuth(station.Point, point);
                                        return infoStation;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (infoStation.Point.IsValid())
            {
                if (!infoStation.BackAzimuth.IsValid()) infoStation.BackAzimuth.Radian = 0.0;
                return infoStation;
            }
            // On this path BackAzimuth is left as it was, so an invalid one makes
            // CalculateGraphViewCordinates stop at its check.
            infoStation.Point.X = 0.0;
            infoStation.Point.Y = 0.0;
            infoStation.Point.Z = 0.0;
            return infoStation;
        }

        /// <summary>
        /// Looks up the linear mean between the two names through FindLine and returns its distance
        /// and height difference with a sign: −1 when the mean is stored as
        /// sightedName→stationName, +1 otherwise. When no mean is found it returns false with
        /// distanceValue at PositiveInfinity and signal at 1, leaving deltaElevation as passed.
        /// Example: a mean stored B→A with +2.50, requested as A→B, returns 2.50 with signal −1.
        /// </summary>
        private bool GetMeanDistance(CPMeanLinearReadingCollection linearReadingArray, string stationName, string sightedName, ref double distanceValue, ref double deltaElevation, ref double signal)
        {
            signal = 1.0;
            distanceValue = double.PositiveInfinity;
            CPMeanLinearReading mean = linearReadingArray.FindLine(stationName, sightedName);

            if (mean!=null)
            {

                distanceValue = mean.HorizontalDistance;
                deltaElevation = mean.DeltaElevation;

                if (mean.StationName == sightedName && mean.ForeSightName == stationName)
                {
                    signal = -1.0;
                }
                return true;
            }
            return false;
        }
       

        /// <summary>
        /// Replaces messageList with a fresh list, then runs forward intersections or, when
        /// bBwdIntersection is true, backward ones; results are appended to intersections, which
        /// must already exist. The result is true in every case, so callers learn about problems
        /// only through messageList.
        /// </summary>
        public bool CalculateIntersections(bool bBwdIntersection, bool bAverage,
            CPCoordinateCollection stationPoints, ref CPCoordinateCollection intersections, ref List<string> messageList)
        {
            messageList = new List<string>();
            if (!bBwdIntersection)
            {
                CalculateForwardIntersections(stationPoints, ref intersections, bAverage, ref messageList);
            }
            else
            {
                CalculateBackwardIntersections(stationPoints, ref intersections, bAverage, ref messageList);
            }
            return true;
        }





        /// <summary>
        /// Returns the point of the named coordinate in the caller's list, or null when the name is
        /// absent; intersections use these given coordinates rather than positions stored in the
        /// fieldbook.
        /// </summary>
        private CPPoint3D GetIntersectionStationCoordinates(string name, CPCoordinateCollection stationPoints)
        {
            CPCoordinate coordinate = stationPoints.Find(name);
            if (coordinate != null)
            {
                return coordinate.Point;
            }
            return null;
        }

        /// <summary>
        /// Keeps each message once, so a station missing from many readings is reported a single
        /// time.
        /// </summary>
        private void AddMessage(List<string> messageList, string message)
        {
            if (!messageList.Contains(message))
            {
                messageList.Add(message);
            }
        }


        /// <summary>
        /// Locates intersection targets from rays cast at stations whose own and backsight
        /// coordinates are known. Each intersection reading is oriented by the station's back
        /// azimuth plus its turned angle, rays to the same target are paired two by two and
        /// intersected in plan, and the target's height is derived separately from each station
        /// through its vertical angle. Results go into intersections, averaged per pair or as two
        /// coordinates per pair.
        /// </summary>
        private void CalculateForwardIntersections(CPCoordinateCollection stationPoints, ref CPCoordinateCollection intersections,
                                                      bool useAverage, ref List<string> messageList)
        {
            //Collect points to be forward intersected
            CPFwdIntersectionCollection fwdIntersecArray = CollectFwdIntersections(ref messageList);
            if (fwdIntersecArray.Count == 0)
            {
                AddMessage(messageList, CPSurveyingStringTable.NoFwdIntersecReading);
                return;
            }

            //IntersecArray foreach loop for assigning station coordinates and azimuth
            foreach (CPFwdIntersection item in fwdIntersecArray)
            {
                CPAzimuth backAzimuth = null;
                // Both positions come from the caller's list by name; a missing one is reported
                // and the reading is kept with a null back azimuth.
                CPPoint3D stationCoords = GetIntersectionStationCoordinates(item.Station.Name, stationPoints);
                CPPoint3D backSightCoords = GetIntersectionStationCoordinates(item.BackSightPoint.Name, stationPoints);
                if (stationCoords == null)
                {
                    AddMessage(messageList, string.Format(CPSurveyingStringTable.StationCoordinatesNotFound, item.Station.Name));
                }
                if (backSightCoords == null)
                {
                    AddMessage(messageList, string.Format(CPSurveyingStringTable.StationCoordinatesNotFound, item.BackSightPoint.Name));
                }
                if (stationCoords != null && backSightCoords != null)
                {
                    backAzimuth = new CPAzimuth(stationCoords, backSightCoords);
                }
                // Writes the looked-up position and orientation onto the survey station object
                // itself, so its Point and BackAzimuth change as part of this calculation.
                item.Station.Point = stationCoords;
                item.Station.BackAzimuth = backAzimuth;
            }

            //StationArray foreach loop for calculating the Intersections
            CPAngle horizontalAngle;
            CPAzimuth azimuth;
            CPPoint3D sightedPoint;
            List<CPCoordinate> newIntersecArray;
            CPCoordinate coordinateForeSight;
            string foreSightName;
            List<List<CPCoordinate>> intersecList;
            int i;
            List<CPCoordinate> pointsList1;
            int j;
            List<CPCoordinate> pointsList2;
            double x;
            double y;
            CPSurveyStation station1;
            CPSurveyStation station2;
            CPSurveySightedPointTS sighted1;
            CPSurveySightedPointTS sighted2;
            string name1;
            string name2;
            string description;
            string description1;
            string description2;
            double vertAngle1;
            double horzDist1;
            double horzDist2;
            double vertAngle2;
            double deltaHeight;
            double height1;
            double height2;
            CPPoint3D intersectPoint;
            CPCoordinate coordinate;
            CPPoint3D intersecPoint;
            CPCoordinate coordinate1;
            CPPoint3D intersecPoint1;
            CPCoordinate coordinate2;
            {
                var intersecArray = new List<List<CPCoordinate>>();
                //Extract the foreSightPoints
                {
                    var foreSightArray = new List<string>();
                    foreach (CPFwdIntersection fwdIntersection in fwdIntersecArray)
                    {
                        // Readings whose station or backsight had no coordinates carry a null back
                        // azimuth and produce no ray.
                        if (fwdIntersection.Station.BackAzimuth != null)
                        {
                            horizontalAngle = new CPAngularReading
                            {
                                TypeOfReading = fwdIntersection.ForeSightPoint.TypeOfReading,
                                HorizontalBackSightAngle = { Radian = fwdIntersection.BackSightPoint.GetAverageHorizontalAngle() },
                                HorizontalForeSightAngle = { Radian = fwdIntersection.ForeSightPoint.GetAverageHorizontalAngle() }
                            }.CalculateHorizontalAngle();
                            // A turned angle that is not valid gives no ray for this reading.
                            if (horizontalAngle.IsValid())
                            {
                                // The ray is oriented as back azimuth plus turned angle; its far
                                // end 100000 units out turns the direction into a segment for the
                                // line intersection.
                                azimuth = new CPAzimuth(fwdIntersection.Station.BackAzimuth.Radian + horizontalAngle.Radian);
                                sightedPoint = new CPPoint3D(fwdIntersection.Station.Point, azimuth.Radian, 100000.0);
                                new CPCoordinate(fwdIntersection.ForeSightPoint.Name, fwdIntersection.Station.Name + "-" + fwdIntersection.ForeSightPoint.Name, sightedPoint);
                                newIntersecArray = new List<CPCoordinate>();
                                // Each ray is stored as [station, far end], with References
                                // pointing at the station and the sighted point so that names,
                                // heights and equipment can be read back after intersection.
                                coordinateForeSight = new CPCoordinate(
                                    fwdIntersection.Station.Name,
                                    fwdIntersection.Station.Description,
                                    fwdIntersection.Station.Point);
                                coordinateForeSight.Reference = fwdIntersection.Station;
                                newIntersecArray.Add(coordinateForeSight);
                                coordinateForeSight = new CPCoordinate(
                                    fwdIntersection.ForeSightPoint.Name,
                                    fwdIntersection.ForeSightPoint.Description,
                                    sightedPoint);

                                // The sighted point receives the session equipment here because
                                // the height calculation below needs its IsZenithal flag and skips
                                // points without equipment.
                                fwdIntersection.ForeSightPoint.Equipment = fwdIntersection.Equipment;
                                coordinateForeSight.Reference = fwdIntersection.ForeSightPoint;
                                newIntersecArray.Add(coordinateForeSight);
                                intersecArray.Add(newIntersecArray);
                                foreSightName = fwdIntersection.ForeSightPoint.Name;
                                // Target names are collected once each, in first-seen order, to
                                // drive the grouping below.
                                if (!foreSightArray.Contains(foreSightName))
                                {
                                    foreSightArray.Add(foreSightName);
                                }
                            }
                        }
                    }
                    //Sort the intersecArray
                    var sortedArray = new List<List<List<CPCoordinate>>>();
                    // Rays are grouped by target name and every two rays in a group form a pair:
                    // three stations sighting P give pairs 1-2, 1-3 and 2-3, while a target seen
                    // from one station gives none.
                    foreach (string item in foreSightArray)
                    {
                        intersecList = new List<List<CPCoordinate>>();
                        foreach (List<CPCoordinate> points in intersecArray)
                        {
                            if (points[1].Name == item)
                            {
                                intersecList.Add(points);
                            }
                        }
                        var bidirectionalArray = new List<List<CPCoordinate>>();
                        for (i = 0; i < intersecList.Count; i++)
                        {
                            pointsList1 = intersecList[i];
                            for (j = i + 1; j < intersecList.Count; j++)
                            {
                                pointsList2 = intersecList[j];
                                bidirectionalArray.Add(pointsList1);
                                bidirectionalArray.Add(pointsList2);
                            }
                        }
                        sortedArray.Add(bidirectionalArray);
                    }

                    //Use CPGeneral functions for intersect Calculations
                    foreach (List<List<CPCoordinate>> pointArray in sortedArray)
                    {
                        for (i = 0; i < pointArray.Count; i += 2)
                        {
                            x = double.PositiveInfinity;
                            y = double.PositiveInfinity;
                            pointsList1 = pointArray[i];
                            pointsList2 = pointArray[i + 1];
                            // Intersects the two rays in plan; x and y start at PositiveInfinity
                            // and receive the crossing point.
                            CPIntersections.LinexLineIntersection(pointsList1[0].Point.X, pointsList1[0].Point.Y,
                                                                          pointsList1[1].Point.X, pointsList1[1].Point.Y,
                                                                          pointsList2[0].Point.X, pointsList2[0].Point.Y,
                                                                          pointsList2[1].Point.X, pointsList2[1].Point.Y,
                                                                          ref x, ref y);
                            // The References set when the rays were built give back the station
                            // and sighted point behind each ray.
                            station1 = (CPSurveyStation)pointsList1[0].Reference;
                            station2 = (CPSurveyStation)pointsList2[0].Reference;
                            sighted1 = (CPSurveySightedPointTS)pointsList1[1].Reference;
                            sighted2 = (CPSurveySightedPointTS)pointsList2[1].Reference;
                            name1 = sighted1.Name;
                            name2 = sighted2.Name;
                            // Labels combine the target's description with the station or stations
                            // it was derived from.
                            description1 = sighted1.Description + " (" + station1.Name + ")";
                            description2 = sighted2.Description + " (" + station2.Name + ")";
                            description = sighted2.Description + " (" + station1.Name + " - " + station2.Name + ")";
                            vertAngle1 = sighted1.GetAverageVerticalAngle();
                            // Plan distance from each station to the crossing, needed to turn the
                            // vertical angle into a height difference.
                            horzDist1 = CPMath.Hypot(x - pointsList1[0].Point.X, y - pointsList1[0].Point.Y);
                            horzDist2 = CPMath.Hypot(x - pointsList2[0].Point.X, y - pointsList2[0].Point.Y);
                            vertAngle2 = sighted2.GetAverageVerticalAngle();
                            deltaHeight = 0.0;
                            height1 = double.PositiveInfinity;
                            if (sighted1.Equipment != null && vertAngle1 != double.PositiveInfinity)
                            {
                                // With a zenithal instrument the height difference is d/tan(z);
                                // otherwise the sign is reversed. Example: d 100 and z 88° (1.5359
                                // rad) give about +3.49.
                                if (sighted1.Equipment.IsZenithal)
                                {
                                    deltaHeight = horzDist1 / Math.Tan(vertAngle1);
                                }
                                else
                                {
                                    deltaHeight = -horzDist1 / Math.Tan(vertAngle1);
                                }
                                // Target height from this station is the station Z plus the height
                                // difference plus the instrument height; it stays PositiveInfinity
                                // without equipment or a vertical angle.
                                height1 = pointsList1[0].Point.Z + deltaHeight + station1.InstrumentHeight;

                            }
                            height2 = double.PositiveInfinity;
                            if (sighted2.Equipment != null && vertAngle2 != double.PositiveInfinity)
                            {
                                if (sighted2.Equipment.IsZenithal)
                                {
                                    deltaHeight = horzDist2 / Math.Tan(vertAngle2);
                                }
                                else
                                {
                                    deltaHeight = -horzDist2 / Math.Tan(vertAngle2);
                                }
                                height2 = pointsList2[0].Point.Z + deltaHeight + station2.InstrumentHeight;

                            }
                            // Averaging gives one coordinate per pair, named after the target,
                            // whose height is PositiveInfinity if either side's height is missing;
                            // without averaging each station's height gives its own coordinate at
                            // the same plan position.
                            if (useAverage)
                            {
                                intersectPoint = new CPPoint3D(x, y, (height1 + height2) / 2.0);
                                coordinate = new CPCoordinate(name1, description, intersectPoint);
                                intersections.Add(coordinate);
                            }
                            else
                            {
                                intersecPoint = new CPPoint3D(x, y, height1);
                                coordinate1 = new CPCoordinate(name1, description1, intersecPoint);
                                intersections.Add(coordinate1);
                                intersecPoint1 = new CPPoint3D(x, y, height2);
                                coordinate2 = new CPCoordinate(name2, description2, intersecPoint1);
                                intersections.Add(coordinate2);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Gathers one entry per intersection-type sighting with a non-blank name and a valid
        /// direct horizontal angle, taken at a station that has a backsight, together with the
        /// station, that backsight and the session equipment. Stations without a backsight are
        /// reported and contribute nothing.
        /// </summary>
        private CPFwdIntersectionCollection CollectFwdIntersections(ref List<string> messageList)
        {
            var fwdIntersecArray = new CPFwdIntersectionCollection();
            foreach (CPSurveySession session in SurveySessions)
            {
                foreach (CPSurveyStation station in session.Stations)
                {
                    CPSurveySightedPointTS backSight = station.SightedPoints.FindByType(SightType.BackSight);
                    if (backSight == null)
                    {
                        AddMessage(messageList, string.Format(CPSurveyingStringTable.RadialShotBacksightStationNotFound, station.Name));
                    }
                    else
                    {
                        foreach (CPSurveySightedPoint sightedPoint in station.SightedPoints)
                        {
                            if (sightedPoint.TypeOfSight == SightType.Intersection && sightedPoint.Name.Trim().Length > 0
                                && sightedPoint.DirectHorizontalAngle.IsValid())
                            {
                                // The as cast yields null for a sighted point that is not a
                                // CPSurveySightedPointTS.
                                var fwdIntersec = new CPFwdIntersection(station, backSight, sightedPoint as CPSurveySightedPointTS, session.Equipment);
                                fwdIntersecArray.Add(fwdIntersec);
                            }
                        }
                    }
                }
            }
            return fwdIntersecArray;
        }

        /// <summary>
        /// Resects each station that has no backsight from the targets it sighted as intersections:
        /// groups of exactly two use the two-point method with measured distances, groups of three
        /// use the three-angle method, and groups of any other size give no result. Missing target
        /// coordinates are reported first; the solvers also return without a result when those
        /// coordinates are absent.
        /// </summary>
        private void CalculateBackwardIntersections(CPCoordinateCollection stationPoints, ref CPCoordinateCollection intersections,
                                                       bool useAverage, ref List<string> messageList)
        {
            List<CPFwdIntersectionCollection> bwdIntersecArray = CollectBwdIntersections(ref messageList);
            if (bwdIntersecArray.Count == 0)
            {
                AddMessage(messageList, CPSurveyingStringTable.NoBwdIntersecReading);
                return;
            }
            foreach (CPFwdIntersectionCollection points in bwdIntersecArray)
            {
                foreach (CPFwdIntersection item in points)
                {
                    CPPoint3D foreSightCoords = GetIntersectionStationCoordinates(item.ForeSightPoint.Name, stationPoints);
                    if (foreSightCoords == null)
                    {
                        AddMessage(messageList, string.Format(CPSurveyingStringTable.StationCoordinatesNotFound, item.Station.Name));
                    }
                }
            }
            foreach (CPFwdIntersectionCollection points in bwdIntersecArray)
            {
                CPCoordinate backwardIntersec = null;
                if (points.Count == 2)
                {
                    CalculateBwdTwoPoints(points, stationPoints, ref intersections, useAverage, ref messageList);
                }
                else if (points.Count == 3)
                {
                    backwardIntersec = CalculateBwdThreePoints(points, stationPoints, useAverage, ref messageList);
                    if (backwardIntersec != null)
                    {
                        intersections.Add(backwardIntersec);
                    }
                }
            }
        }

        /// <summary>
        /// Resects the station from two known targets using the angle between them and both
        /// measured horizontal distances. The triangle target1–target2–station is solved by the law
        /// of cosines, its misclosure against π is spread equally over the three angles, and rays
        /// from both targets are intersected. Heights come from each target's Z minus the height
        /// difference measured to it.
        /// </summary>
        private void CalculateBwdTwoPoints(CPFwdIntersectionCollection bwdIntersecs,
           CPCoordinateCollection stationPoints, ref CPCoordinateCollection intersections,
                                    bool useAverage, ref List<string> messageList)
        {
            // A zero backsight direction makes each computed angle the plain direction to its
            // target, so their difference dAlpha is the angle at the station between the two
            // targets.
            var angularReading1 = new CPAngularReading
            {
                TypeOfReading = bwdIntersecs[0].ForeSightPoint.TypeOfReading,
                HorizontalForeSightAngle = { Radian = bwdIntersecs[0].ForeSightPoint.GetAverageHorizontalAngle() },
                HorizontalBackSightAngle = { Radian = 0.0 }
            };
            CPAngle angle1 = angularReading1.CalculateHorizontalAngle();
            var angularReading2 = new CPAngularReading()
            {
                TypeOfReading = bwdIntersecs[1].ForeSightPoint.TypeOfReading,
                HorizontalForeSightAngle = { Radian = bwdIntersecs[1].ForeSightPoint.GetAverageHorizontalAngle() },
                HorizontalBackSightAngle = { Radian = 0.0 }
            };

            CPAngle angle2 = angularReading2.CalculateHorizontalAngle();
            double dAlpha = (angle2 - angle1).Radian;
            // Distances and height differences for both targets use the first reading's equipment
            // and station, which the group shares because it comes from one station of one
            // session.
            CPEquipment surveyEquipment = bwdIntersecs[0].ForeSightPoint.Equipment;
            CPSurveyStation station = bwdIntersecs[0].Station;
            double dHD2 = bwdIntersecs[0].ForeSightPoint.GetHorizontalDistance(surveyEquipment.IsZenithal,
                                               surveyEquipment.TelescopeHeight);
            double dAZ2 = double.PositiveInfinity;
            if (bwdIntersecs[0].ForeSightPoint.GetAverageVerticalAngle() != double.PositiveInfinity)
            {
                if (bwdIntersecs[0].ForeSightPoint.SignalHeight != double.PositiveInfinity || (bwdIntersecs[0].ForeSightPoint.SignalHeight == null))
                {
                    dAZ2 = bwdIntersecs[0].ForeSightPoint.CalculateHeightDifference(station.InstrumentHeight,
                        surveyEquipment.IsZenithal, surveyEquipment.TelescopeHeight);
                }
            }
            double dHD3 = bwdIntersecs[1].ForeSightPoint.GetHorizontalDistance(surveyEquipment.IsZenithal,
                                               surveyEquipment.TelescopeHeight);
            double dAZ3 = double.PositiveInfinity;
            if (bwdIntersecs[1].ForeSightPoint.GetAverageVerticalAngle() != double.PositiveInfinity)
            {
                if (bwdIntersecs[1].ForeSightPoint.SignalHeight != double.PositiveInfinity || (bwdIntersecs[1].ForeSightPoint.SignalHeight == null))
                {
                    dAZ3 = bwdIntersecs[1].ForeSightPoint.CalculateHeightDifference(station.InstrumentHeight,
                            surveyEquipment.IsZenithal, surveyEquipment.TelescopeHeight);
                }
            }
            CPPoint3D pt1 = GetIntersectionStationCoordinates(bwdIntersecs[0].ForeSightPoint.Name, stationPoints);
            CPPoint3D pt2 = GetIntersectionStationCoordinates(bwdIntersecs[1].ForeSightPoint.Name, stationPoints);
            if (pt1 == null || pt2 == null)
            {
                return;
            }
            // dHD1, the baseline between targets, comes from the given coordinates, while dHD2 and
            // dHD3 are measured distances to the first and second target.
            double dHD1 = pt1.GetDistance(pt2);
            double dHD1Sqr = dHD1 * dHD1;
            double dHD2Sqr = dHD2 * dHD2;
            double dHD3Sqr = dHD3 * dHD3;
            // Law of cosines: dB is the angle at the second target, between the baseline and the
            // measured distance to it, and dC the angle at the first target.
            double dB = Math.Acos((dHD1Sqr + dHD3Sqr - dHD2Sqr) / (2d * dHD1 * dHD3));
            double dC = Math.Acos((dHD1Sqr + dHD2Sqr - dHD3Sqr) / (2d * dHD1 * dHD2));
            // The three angles should sum to π and any misclosure is shared equally. Example:
            // 1.0000 + 1.0000 + 1.1406 = 3.1406 leaves 0.00099, so each angle grows by about
            // 0.00033.
            double deltaRho = (Math.PI - (dAlpha + dB + dC)) / 3.0;
            dAlpha = dAlpha + deltaRho;
            dB = dB + deltaRho;
            dC = dC + deltaRho;
            CPAzimuth azimuth12 = new CPAzimuth(
                            pt1,
                            pt2);
            // From the first target the station lies along the baseline azimuth turned by the
            // angle there; from the second target along the reverse azimuth turned the other way
            // by its angle.
            var azimuth13 = azimuth12 + dC;
            var azimuth21 = azimuth12.CounterAzimuth() - dB;
            double x = double.PositiveInfinity;
            double y = double.PositiveInfinity;

            // This overload intersects two lines, each given as a point and an azimuth.
            CPIntersections.LinexLineIntersection(pt1.X, pt1.Y, (double)azimuth13, pt2.X, pt2.Y, (double)azimuth21, ref x, ref y);
            double dZ1 = double.PositiveInfinity;
            double dZ2 = double.PositiveInfinity;
            // Each station height is a target's Z minus the height difference to it; a height
            // stays PositiveInfinity when the target's Z or the difference is missing.
            if (pt1.Z != double.PositiveInfinity && pt2.Z != double.PositiveInfinity)
            {
                if (dAZ2 != double.PositiveInfinity)
                {
                    dZ1 = pt1.Z - dAZ2;
                }

                if (dAZ3 != double.PositiveInfinity)
                {
                    dZ2 = pt2.Z - dAZ3;
                }
            }
            else if (pt1.Z != double.PositiveInfinity)
            {
                if (dAZ2 != double.PositiveInfinity)
                {
                    dZ1 = pt1.Z - dAZ2;
                }
            }
            else if (pt2.Z != double.PositiveInfinity && dAZ3 != double.PositiveInfinity)
            {
                dZ2 = pt2.Z - dAZ3;
            }
            // Without averaging two coordinates named after the station share the plan position
            // and carry each target's height; averaging gives one coordinate, PositiveInfinity in
            // height if either side is missing.
            if (!useAverage)
            {
                var bwdPoint1 = new CPPoint3D(x, y, dZ1);
                var bwdPoint2 = new CPPoint3D(x, y, dZ2);
                var bwdIntersec1 = new CPCoordinate(
                        station.Name,
                        string.Format("({0})", bwdIntersecs[0].ForeSightPoint.Name),
                        bwdPoint1);
                var bwdIntersec2 = new CPCoordinate(
                        station.Name,
                        string.Format("({0})", bwdIntersecs[1].ForeSightPoint.Name),
                        bwdPoint2);
                intersections.Add(bwdIntersec1);
                intersections.Add(bwdIntersec2);
            }
            else
            {
                var bwdPoint = new CPPoint3D(x, y, (dZ1 + dZ2) / 2.0);
                var bwdIntersec = new CPCoordinate(
                        station.Name,
                        string.Format("({0}-{1})", bwdIntersecs[0].ForeSightPoint.Name, station.Name),
                        bwdPoint);
                intersections.Add(bwdIntersec);
            }

        }

        /// <summary>
        /// Resects the station from three known targets using only the two angles between them,
        /// solving the quadrilateral formed by the station and the targets. The unknown angles at
        /// the first and third targets follow from their sum and the sine rule, which gives
        /// directions from those targets toward the station; their intersection, built from X and Y
        /// only, is the result. Returns null, with a message where one is given, for degenerate
        /// angles, a station on the circle through the targets, inconsistent data or missing target
        /// coordinates.
        /// </summary>
        private CPCoordinate CalculateBwdThreePoints(CPFwdIntersectionCollection bwdIntersecs, CPCoordinateCollection stationPoints,
                                                      bool useAverage, ref List<string> messageList)
        {
            string intersectName = bwdIntersecs[0].Station.Name + "->" + bwdIntersecs[0].ForeSightPoint.Name + "," +
                                     bwdIntersecs[1].ForeSightPoint.Name + "," + bwdIntersecs[2].ForeSightPoint.Name;

            var angularReading1 = new CPAngularReading
            {
                TypeOfReading = bwdIntersecs[0].ForeSightPoint.TypeOfReading,
                HorizontalForeSightAngle = { Radian =bwdIntersecs[0].ForeSightPoint.GetAverageHorizontalAngle()}, 
                HorizontalBackSightAngle = { Radian = 0.0 }
            };
            CPAngle H12 = angularReading1.CalculateHorizontalAngle();

            var angularReading2 = new CPAngularReading
            {
                TypeOfReading = bwdIntersecs[1].ForeSightPoint.TypeOfReading,
                HorizontalForeSightAngle = { Radian = bwdIntersecs[1].ForeSightPoint.GetAverageHorizontalAngle()},
                HorizontalBackSightAngle = { Radian = 0.0 }
            };
            CPAngle H13 = angularReading2.CalculateHorizontalAngle();

            var angularReading3 = new CPAngularReading
            {
                TypeOfReading = bwdIntersecs[2].ForeSightPoint.TypeOfReading,
                HorizontalForeSightAngle = { Radian = bwdIntersecs[2].ForeSightPoint.GetAverageHorizontalAngle() },
                HorizontalBackSightAngle = { Radian = 0.0 }
            };
            CPAngle H14 = angularReading3.CalculateHorizontalAngle();
            
            // dAlpha is the angle from the first target to the second and dGamma from the first to
            // the third, both wrapped into [0, 2π).
            double dAlpha = NormalizeAngle(H13.Radian - H12.Radian);
            double dGamma = NormalizeAngle(H14.Radian - H12.Radian);
            bool bFlip = false;
            // When the third direction reads less than the second, the targets run the other way
            // round; mirroring both angles and setting bFlip keeps the geometry in one
            // orientation.
            if (H14.Radian < H13.Radian)
            {
                dAlpha = 2.0 * Math.PI - dAlpha;
                dGamma = 2.0 * Math.PI - dGamma;
                bFlip = true;
            }
            // dGamma now holds the angle between the second and third targets; zero or less means
            // the directions do not separate the targets.
            dGamma = dGamma - dAlpha;
            if (dAlpha == 0 || dGamma <= 0)
            {
                AddMessage(messageList, string.Format(CPSurveyingStringTable.AngleIsInvalid, intersectName));
                return null;
            }
            CPPoint3D point2 = GetIntersectionStationCoordinates(bwdIntersecs[0].ForeSightPoint.Name, stationPoints);
            CPPoint3D point3 = GetIntersectionStationCoordinates(bwdIntersecs[1].ForeSightPoint.Name, stationPoints);
            CPPoint3D point4 = GetIntersectionStationCoordinates(bwdIntersecs[2].ForeSightPoint.Name, stationPoints);
            // Coordinates are read only after the angle checks, so bad angles are reported even
            // for targets without coordinates.
            if (point2 == null || point3 == null || point4 == null)
            {
                return null;
            }
            
            // Azimuths and distances from the middle target to the first and third give dBeta, the
            // quadrilateral's angle at the middle target, mirrored like the measured angles.
            CPAzimuth H23 = new CPAzimuth(point3,
                                           point2);
            double dP23 = point3.GetDistance(point2);
            CPAzimuth H24 = new CPAzimuth(point3, point4);
            double dP24 = point3.GetDistance(point4);
            double dBeta = NormalizeAngle(H23.Radian - H24.Radian);
            if (bFlip)
            {
                dBeta = 2.0 * Math.PI - dBeta;
            }
            // The quadrilateral's four angles sum to 2π, so dDelta is the sum of the two unknown
            // angles at the first and third targets. When it equals π the quadrilateral is cyclic,
            // the station lies on the circle through the three targets and its position is not
            // determined.
            double dDelta = 2.0 * Math.PI - (dAlpha + dGamma + dBeta);
            if (Math.Abs(dDelta - Math.PI) < 1.0E-06 || dDelta == Math.PI)
            {
                AddMessage(messageList, CPSurveyingStringTable.SolutionNotPossible);
                return null;
            }
            // By the sine rule through the shared side to the middle target, sin x / sin y =
            // (dP24·sin α)/(dP23·sin γ), with x at the first target and y at the third; dNum and
            // dDen are the two sides of that ratio.
            double dNum = dP24 * System.Math.Sin(dAlpha);
            double dDen = dP23 * System.Math.Sin(dGamma);
            if (dNum + dDen == 0)
            {
                AddMessage(messageList, CPSurveyingStringTable.InconsistentData);
                return null;
            }
            // From tan((x−y)/2) = tan((x+y)/2)·(N−D)/(N+D), dPhi is x−y; then x = (dDelta+dPhi)/2
            // and y = dDelta−x, reusing dNum and dDen for the angles at the first and third
            // targets.
            double dPhi = 2.0 * System.Math.Atan(System.Math.Tan(dDelta / 2.0) * (dNum - dDen) / (dNum + dDen));
            dNum = (dDelta + dPhi) / 2.0;
            dDen = dDelta - dNum;
            double dH12;
            double dH14;
            // Each ray from an outer target points back along its line to the middle target
            // (azimuth + π), turned by that target's angle; bFlip reverses the turning direction.
            if (bFlip)
            {
                dH12 = NormalizeAngle(H23.Radian + Math.PI - dNum);
                dH14 = NormalizeAngle(H24.Radian + Math.PI + dDen);
            }
            else
            {
                dH12 = NormalizeAngle(H23.Radian + Math.PI + dNum);
                dH14 = NormalizeAngle(H24.Radian + Math.PI - dDen);
            }
            // Equal or opposite directions make the two rays parallel, so there is no crossing.
            if (dH12 == dH14 || Math.Abs(dH12 - dH14) == Math.PI)
            {
                AddMessage(messageList, CPSurveyingStringTable.InconsistentData);
                return null;
            }
            // Far ends 1000 units out turn the directions into segments for LinexLineIntersection,
            // whose boolean result decides between a coordinate and an inconsistency message.
            CPPoint3D lineEnd2 = new CPPoint3D(point2, dH12, 1000);
            CPPoint3D lineEnd4 = new CPPoint3D(point4, dH14, 1000);
            double x = double.PositiveInfinity;
            double y = double.PositiveInfinity;
            CPCoordinate result = null;
            if (CPIntersections.LinexLineIntersection(point2.X, point2.Y, lineEnd2.X, lineEnd2.Y,
                                                          point4.X, point4.Y, lineEnd4.X, lineEnd4.Y,
                                                          ref x, ref y))
            {
                var backwardPoint = new CPPoint3D(x, y);
                string description = "(" + bwdIntersecs[0].ForeSightPoint.Name + "-" + bwdIntersecs[1].ForeSightPoint.Name + "-" +
                                     bwdIntersecs[2].ForeSightPoint.Name + ")";
                result = new CPCoordinate(
                        bwdIntersecs[0].Station.Name,
                        description,
                        backwardPoint);


            }
            else
            {
                AddMessage(messageList, CPSurveyingStringTable.InconsistentData);
            }
            return result;

        }

        /// <summary>
        /// Wraps an angle into [0, 2π) by adding or subtracting whole turns; e.g. −0.5 becomes
        /// 5.7832 and 7.0 becomes 0.7168.
        /// </summary>
        private double NormalizeAngle(double dAng)
        {
            while (dAng < 0.0)
            {
                dAng += 2.0 * Math.PI;
            }
            while (dAng >= 2.0 * Math.PI)
            {
                dAng -= 2.0 * Math.PI;
            }
            return dAng;
        }



        /// <summary>
        /// Builds one group for each station without a backsight, holding its intersection-type
        /// sightings that have a non-blank name and a valid direct horizontal angle; a group can be
        /// empty. Stations that have a backsight are the ones CollectFwdIntersections uses.
        /// </summary>
        private List<CPFwdIntersectionCollection> CollectBwdIntersections(ref List<string> messageList)
        {
            var bwdIntersecArray = new List<CPFwdIntersectionCollection>();
            foreach (CPSurveySession session in SurveySessions)
            {
                foreach (CPSurveyStation station in session.Stations)
                {
                    CPSurveySightedPoint backSight = station.SightedPoints.FindByType(SightType.BackSight);
                    if (backSight == null)
                    {
                        var bwdIntersecs = new CPFwdIntersectionCollection();
                        foreach (CPSurveySightedPointTS sightedPoint in station.SightedPoints)
                        {
                            if (sightedPoint.TypeOfSight == SightType.Intersection && sightedPoint.Name.Trim().Length > 0
                                && sightedPoint.DirectHorizontalAngle.IsValid())
                            {
                                // The backsight slot gets a new sighted point carrying only the
                                // session equipment; the sighting itself also receives the
                                // equipment, which CalculateBwdTwoPoints reads.
                                var emptyPoint = new CPSurveySightedPointTS
                                {
                                    Equipment = session.Equipment
                                };
                                sightedPoint.Equipment = session.Equipment;
                                var bwdIntersec = new CPFwdIntersection(station, emptyPoint, sightedPoint, session.Equipment);
                                bwdIntersecs.Add(bwdIntersec);
                            }
                        }
                        bwdIntersecArray.Add(bwdIntersecs);
                    }
                }
            }
            return bwdIntersecArray;
        }

        #endregion

        /// <summary>
        /// Removes sightings that have no direct horizontal or vertical angle and neither a slope
        /// nor a horizontal distance, so such rows do not reach the calculations. Walking each
        /// station's list from the end keeps removals from shifting indices not yet visited.
        /// </summary>
        public void CleanupReadings()
        {
            foreach (var session in SurveySessions)
            {
                foreach (var station in session.Stations)
                {
                    var i = station.SightedPoints.Count - 1;
                    for (var j = i; j >= 0; j--)
                    {
                        var point = station.SightedPoints[j];
                        if (!point.DirectHorizontalAngle.IsValid() && !point.DirectVerticalAngle.IsValid()
                            && !point.SlopeDistance.HasValue && !point.HorizontalDistance.HasValue)
                        {
                            station.SightedPoints.RemoveAt(j);
                        }
                    }
                }
            }
        }

        #region Serialization

        /// <summary>
        /// Reads fields in exactly the order SerializeOut writes them, with the two enums as 32-bit
        /// integers and each collection reading its own section; changing the order or the types in
        /// either method breaks existing streams.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            FieldBookType = (FieldbookType)binStream.ReadInt32();
            EquipmentType = (EquipmentType)binStream.ReadInt32();
            SurveySessions.SerializeIn(binStream);
            Traverses.SerializeIn(binStream);
            RadialShots.SerializeIn(binStream);
        }

        /// <summary>
        /// Writes base data, the two enums as ints, then sessions, traverses and radial shots;
        /// SerializeIn must mirror this order.
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write((int)FieldBookType);
            binStream.Write((int)EquipmentType);
            SurveySessions.SerializeOut(binStream);
            Traverses.SerializeOut(binStream);
            RadialShots.SerializeOut(binStream);
        }

        #endregion
    }
}
