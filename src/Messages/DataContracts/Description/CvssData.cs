/*
 * Immutable CVSS data, set once by the constructor: a base vector and a temporal vector, each with
 * its score, all kept as strings rather than numbers.
 */
namespace Messages.DataContracts.Description
{
    /// <summary>
    /// CVSS vector and score of a vulnerable component.
    /// </summary>
    public class CvssData
    {
        public CvssData(string @base, string baseScore, string temporal, string temporalScore)
        {
            Base = @base;
            BaseScore = baseScore;
            Temporal = temporal;
            TemporalScore = temporalScore;
        }

        public string Base { get; }

        public string BaseScore { get; }

        public string Temporal { get; }

        public string TemporalScore { get; }
    }
}
