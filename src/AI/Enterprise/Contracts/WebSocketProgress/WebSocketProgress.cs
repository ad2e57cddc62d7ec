/*
 * Defines the payload sent as WebSocket progress: a stage name with a progress number. This is
 * wrapped in WebSocketProgressData, whose untyped Content is tagged as progress or error. The tag
 * tells a reader, such as WebSocketProgressJsonConverter, which concrete type to build.
 */
using HashCode = AI.Common.HashCode;
using System;
using MessagePack;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace AI.Enterprise.Contracts.WebSocketProgress
{
	[MessagePackObject]
	public sealed class WebSocketProgress : IEquatable<WebSocketProgress>
	{
		/// <summary>
		/// Shared instance with an empty stage and progress -1. Any instance holding the same two
		/// values compares equal to it.
		/// </summary>
		public static WebSocketProgress Empty { get; } = new WebSocketProgress(string.Empty, -1);

		public WebSocketProgress(string stage, int progress)
		{
			Stage = stage;
			Progress = progress;
		}

		[Key(0)]
		public string Stage { get; }

		[Key(1)]
		public int Progress { get; }

		/// <summary>
		/// Hashes the same two fields that Equals compares, so equal progress values give equal
		/// hashes.
		/// </summary>
		public override int GetHashCode()
		{
			var result = new HashCode(-1923273862);
			result = result.Add(Stage, null);
			return (int)result.Add(Progress);
		}

		public override bool Equals(object obj) => obj is WebSocketProgress other && Equals(other);

		public bool Equals(WebSocketProgress other)
		{
			// Stage is compared ordinally, so stages that differ only in letter case are unequal.
			if (other == null)
				return false;
			return Stage.OrdinalEquals(other.Stage) &&
				Progress == other.Progress;
		}
	}

	[MessagePackObject]
	public sealed class WebSocketProgressData
	{
		public WebSocketProgressData(WebSocketProgressDataType contentType, object content)
		{
			ContentType = contentType;
			Content = content;
		}

		public WebSocketProgressData(WebSocketProgress progress) : this(WebSocketProgressDataType.Progress, progress)
		{
		}

		public WebSocketProgressData(ApiException.ApiErrorModel error) : this(WebSocketProgressDataType.Error, error)
		{
		}

		[Key(0)]
		public WebSocketProgressDataType ContentType { get; }
		[Key(1)]
		public object Content { get; }
	}

	public enum WebSocketProgressDataType : byte
	{
		Unknown = 0,
		Progress = 1,
		Error = 255
	}
}
