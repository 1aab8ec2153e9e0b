// Plain stand-in for the Spine animation runtime and its Unity components (Spine, Spine.Unity,
// Spine.Unity.Modules). Not the real runtime: nothing is rendered and there is no skeleton data.
// It only records each track's animation, the skin and each slot's attachment so a run can read
// them, and lets a caller raise named animation events as the animation data would.
using System;
using System.Collections.Generic;

namespace Spine
{
	public delegate void TrackEntryEventDelegate(AnimationState state, int trackIndex, Event e);

	// One animation playing (or queued) on a track.
	public class TrackEntry
	{
		// Nominal length of a non-looping animation, in seconds of game time.
		private const float NominalDuration = 0.5f;

		internal TrackEntry(string animationName, bool loop, float startTime)
		{
			AnimationName = animationName;
			Loop = loop;
			StartTime = startTime;
		}

		public string AnimationName { get; }
		public bool Loop { get; }
		// Game time (UnityEngine.Time.time) at which the entry starts playing.
		public float StartTime { get; }

		// Set when another entry replaces this one before it completes.
		internal bool Replaced { get; set; }

		// A non-looping entry completes NominalDuration seconds after it starts; a looping one, or one
		// replaced before then, never does.
		public bool IsComplete
		{
			get
			{
				return !Loop && !Replaced && UnityEngine.Time.time >= StartTime + NominalDuration;
			}
		}
	}

	public class AnimationState
	{
		private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

		public event TrackEntryEventDelegate Event;

		// Replaces the track's entry with one starting now.
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			TrackEntry current = GetCurrent(trackIndex);
			if (current != null && !current.IsComplete)
				current.Replaced = true;
			TrackEntry entry = new TrackEntry(animationName, loop, UnityEngine.Time.time);
			tracks[trackIndex] = entry;
			return entry;
		}

		// The queued entry becomes the track's entry, starting delay seconds of game time from now.
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry entry = new TrackEntry(animationName, loop, UnityEngine.Time.time + delay);
			tracks[trackIndex] = entry;
			return entry;
		}

		// The track's entry, or null if nothing was set on it.
		public TrackEntry GetCurrent(int trackIndex)
		{
			TrackEntry entry;
			return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
		}

		// Raises Event on track 0 with an event of that name, as the animation data would.
		public void RaiseEvent(string name)
		{
			TrackEntryEventDelegate handlers = Event;
			if (handlers != null)
			{
				handlers(this, 0, new Spine.Event(new EventData(name)));
			}
		}
	}

	public class EventData
	{
		internal EventData(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}

	public class Event
	{
		internal Event(EventData data)
		{
			Data = data;
		}

		public EventData Data { get; }
	}

	public class Skeleton
	{
		private readonly Dictionary<string, string> attachments = new Dictionary<string, string>();

		// Name of the skin last set, or null.
		public string Skin { get; private set; }

		public void SetSkin(string skinName)
		{
			Skin = skinName;
		}

		// Records the slot's attachment; null clears it.
		public void SetAttachment(string slotName, string attachmentName)
		{
			if (attachmentName == null)
			{
				attachments.Remove(slotName);
			}
			else
			{
				attachments[slotName] = attachmentName;
			}
		}

		// Clears every recorded attachment.
		public void SetToSetupPose()
		{
			attachments.Clear();
		}

		// The slot's attachment, or null if none is recorded.
		public string GetAttachment(string slotName)
		{
			string attachmentName;
			return attachments.TryGetValue(slotName, out attachmentName) ? attachmentName : null;
		}
	}
}

namespace Spine.Unity
{
	// Properties, not fields: the engine's Instantiate copies public fields, and each copy
	// must get its own state and skeleton.
	public class SkeletonAnimation : UnityEngine.MonoBehaviour
	{
		public Spine.AnimationState state { get; } = new Spine.AnimationState();
		public Spine.Skeleton skeleton { get; } = new Spine.Skeleton();

		public Spine.Skeleton Skeleton
		{
			get
			{
				return skeleton;
			}
		}

		// Raises a named animation event on the state.
		public void RaiseEvent(string eventName)
		{
			state.RaiseEvent(eventName);
		}
	}

	public class SkeletonGraphic : UnityEngine.UI.Graphic
	{
		public string initialSkinName;

		public Spine.Skeleton Skeleton { get; } = new Spine.Skeleton();

		// Shows initialSkinName.
		public void Initialize(bool overwrite)
		{
			Skeleton.SetSkin(initialSkinName);
		}
	}

	// Marks a field as holding a Spine event name; no effect here.
	[AttributeUsage(AttributeTargets.Field)]
	public class SpineEventAttribute : Attribute
	{
	}

	// Waits while the entry is not complete.
	public class WaitForSpineAnimationComplete : UnityEngine.CustomYieldInstruction
	{
		private readonly Spine.TrackEntry entry;

		public WaitForSpineAnimationComplete(Spine.TrackEntry trackEntry)
		{
			entry = trackEntry;
		}

		public override bool keepWaiting
		{
			get
			{
				return entry != null && !entry.IsComplete;
			}
		}
	}
}

namespace Spine.Unity.Modules
{
	public class SkeletonGhost : UnityEngine.MonoBehaviour
	{
		public bool ghostingEnabled = true;
	}
}
