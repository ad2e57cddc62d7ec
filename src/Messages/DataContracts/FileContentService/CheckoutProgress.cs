/*
 * Immutable checkout stage and progress value with value equality: two instances match when Stage
 * is equal ignoring case and Progress is equal.
 */
using HashCode = AI.Common.HashCode;
using AI.Common;
using MessagePack;
using System;

namespace Messages.DataContracts.FileContentService
{
    [MessagePackObject]
    public class CheckoutProgress
    {
        #region Properties
        [Key(nameof(Stage))]
        public string Stage { get; }

        [Key(nameof(Progress))]
        public int Progress { get; }

        /// <summary>
        /// Shared sentinel with an empty stage and a progress of -1.
        /// </summary>
        public static CheckoutProgress Empty { get; } = new CheckoutProgress(string.Empty, -1);
        #endregion Properties

        #region Constructors
        public CheckoutProgress(string stage, int progress)
        {
            Stage = stage;
            Progress = progress;
        }
        #endregion Constructors

        #region Public methods
        /// <summary>
        /// Any argument that is not a CheckoutProgress becomes null through as, so Equals returns
        /// false; for example ("Clone", 50) equals ("CLONE", 50) but not ("Clone", 51).
        /// </summary>
        public override bool Equals(object obj) => Equals(this, obj as CheckoutProgress);

        /// <summary>
        /// Hashes Stage with the same OrdinalIgnoreCase comparer that Equals uses, together with
        /// Progress.
        /// </summary>
        public override int GetHashCode() => new HashCode().AddText(Stage, StringComparer.OrdinalIgnoreCase).Add(Progress);
        #endregion Public methods

        #region Private methods
        private static bool Equals(CheckoutProgress objA, CheckoutProgress objB)
        {
            if (objB == null)
            {
                return false;
            }

            return
                objA.Stage.Equals(objB.Stage, StringComparison.OrdinalIgnoreCase) &&
                objA.Progress == objB.Progress;
        }
        #endregion Private methods
    }
}
