/*
 * Pairs a user with a Levenshtein distance from a search. Ordering uses only User.CompareTo and
 * ignores the distance, while equality and hashing use both fields, so two results can compare as
 * 0 yet be unequal.
 */
using AI.Common;
using Newtonsoft.Json;

using System;

using HashCode = AI.Common.HashCode;

namespace AI.Enterprise.Models.User
{
    public readonly struct UserSearchResultModel : IComparable<UserSearchResultModel>, IEquatable<UserSearchResultModel>
    {
        public UserModel User { get; }
        public double LevenshteinDistance { get; }

        public UserSearchResultModel(UserModel user)
            : this(user, 0) { }

        /// <summary>
        /// Marks this constructor for Newtonsoft, which matches JSON keys to its parameters because
        /// the properties have no setters.
        /// </summary>
        [JsonConstructor]
        public UserSearchResultModel(UserModel user, double levenshteinDistance)
        {
            User = user;
            LevenshteinDistance = levenshteinDistance;
        }

        /// <summary>
        /// Equality goes through double.Equals, so two NaN distances count as equal.
        /// </summary>
        public static bool operator ==(UserSearchResultModel a, UserSearchResultModel b)
            => a.Equals(b);

        public static bool operator !=(UserSearchResultModel a, UserSearchResultModel b)
            => !(a == b);

        public int CompareTo(UserSearchResultModel other)
            => User.CompareTo(other.User);

        public override bool Equals(object obj)
            => obj is UserSearchResultModel a && Equals(a);

        public bool Equals(UserSearchResultModel other)
            => User.Equals(other.User)
            && LevenshteinDistance.Equals(other.LevenshteinDistance);

        public override int GetHashCode()
            => new HashCode()
                .Add(User)
                .Add(LevenshteinDistance);
    }
}
