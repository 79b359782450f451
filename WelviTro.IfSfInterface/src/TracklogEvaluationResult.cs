using System;
using System.Collections.Generic;
using WelviTro.QuaraVo;

namespace WelviTro.IfSfInterface
{
    /// <summary>
    /// Plain data holder filled by the evaluator; all fields are public and mutable, so consumers
    /// must not assume any consistency between them beyond what the setter enforced.
    /// </summary>
    public class TracklogEvaluationResult
    {
        public int ParticipantId;
        public string ParticipantNote;
        public bool HasFlight;                  // ist aus dem trackfile ein Flug entstanden ? 
        public bool TaskIsDirty;                // Aufgabe wurde im Tracklog unterbrochen
        public double Distance;                 // die gesamte geflogene Strecke    
        public double BonusDistance;            // die Bonusstrecke; Diese und die gesamte geflogene Strecke sind auf den Geraden zwischen den Wendepunkten in die steilste Richtung vergrößert 
        public double FlownSsDistance;          // der Bereich zwischen Abflug und Ankunftszylinder
        /// <summary>
        /// Negative Sec values are status codes, not times, so check them before doing any time
        /// arithmetic on StartedSs.
        /// </summary>
        public Time StartedSs;                  // StartedSs.Sec==-1: Nicht gestartet; StartedSs.Sec=-3: zwar die erste Weggabel erreicht, aber nicht den vorgeschriebenen Winkel  
        public Time FinishedSs;                 // != 0: zumindest der Ankunftszylinder wurde erreicht;  FinishedSs.Sec==-2: ohne vorschriftsgemäßes Starttor gewertet. 
        public short AltitudeAtEss;             // die Höhe am ES
        public Time FinishedTask;               // == 0 nicht gelandet; die Aufgabenzeit 
        public string FsTrackFile;              // Die Piloten-Log-Datei, die als Ausgangspunkt zur Auswertung diente (mit Redundanz)
        public int Iv;                          // der Index im trackPoints-Array
        public double DIv1s;                    // die momentane Rutschgeschwindigkeit 
        public int MaxAltitude;                 // Maximale Höhe
        public short Alt;                       // Wenn groundLevel.ZeroIfInvalid() >0: Höhe über grund der letzten bewerteten Flugzeugposition oder ungültigem trackLogPoint.groundLevel; TaskSpeedParameter.NoAlt wenn trackLogPoint.groundLevel==eInvalidAlt            
        public short BonusAlt;
        /// <summary>
        /// Nullable because the tail segment may not exist; when set, the total flown distance is
        /// Distance plus this value.
        /// </summary>
        public double? LastTracklogPointDistance;     //seit dem letzten Logpoint geflogene Strecke; Distance=Distance+LastTracklogPointDistance  
        /// <summary>
        /// Same rule as the plain distance: the total bonus distance is BonusDistance plus this
        /// value when it is set.
        /// </summary>
        public double? BonusLastTracklogPointDistance;//seit dem letzten Logpoint geflogene Bonusstrecke; BonusDistance=BonusDistance+BonusLastTracklogPointDistance 
        public Time LastTracklogPointTime;      // Zeitpunkt der letzten nicht nur für die Cache abgelegten Flugzeugposition ins tracklogFolder 
        public short LastTracklogPointAlt;      // Höhe des letzten Logpoints; Mittels dieser Höhe wird der letzte Abschnitt interpoliert
        public bool? LandedBeforeDeadline;      // .Landed.Sec != 0 aber noch nicht vor .TaskFinishLine.Deadline gelandet
        public bool? ReachedGoal;               // .Landed.Sec == 0 aber .TaskFinishLine.Iv != -1
        public TimeSpan MaxTimeEnRoute;         // wenn FinishedSs != 0 dann ok
        public String Warning;
        public List<string> Errors;

        /// <summary>
        /// Errors is created here so callers can append without a null check; a result built this
        /// way never has a null Errors list.
        /// </summary>
        public TracklogEvaluationResult()
        {
            Errors = new List<string>();
        }
    }
}
