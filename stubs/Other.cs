// Plain stand-ins for small third-party pieces: the Energy Bar Toolkit bar (EnergyBar), and
// placeholder types for libraries the scripts import but use nothing from. A namespace holding
// no type does not cross an assembly boundary, so each gets one empty public type.
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
	// The fill, 0 to 1.
	public float ValueF;
}

namespace DG.Tweening
{
	// Placeholder for the DOTween library.
	public static class DOTween
	{
	}
}

namespace Mad2D
{
	// Placeholder for the Mad2D library.
	public static class Mad2DPlaceholder
	{
	}
}

namespace JellyMadGames
{
	// Placeholder for the JellyMadGames library.
	public static class JellyMadGamesPlaceholder
	{
	}
}

namespace UnityStandardAssets.CrossPlatformInput
{
	// Placeholder for the Standard Assets cross-platform input.
	public static class CrossPlatformInputManager
	{
	}
}

namespace DigitalRubyShared
{
	// Placeholder for the DigitalRuby Fingers gestures library.
	public static class FingersScript
	{
	}
}
