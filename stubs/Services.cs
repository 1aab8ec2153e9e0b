// Plain stand-ins for the mobile services plugins: the singleton pattern (SA.Common.Pattern),
// billing, game services (leaderboards), ads, push notifications and analytics. Not the real
// services: nothing is sent anywhere; each call prints what it did or answers as a store or
// board with only this player would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		// Created on first use, and again once the held one was destroyed.
		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return instance;
			}
		}
	}
}

// Billing -----------------------------------------------------------------------------------

public class UM_BillingConnectionResult
{
	public bool isSuccess;
}

public class UM_PurchaseResult
{
	public bool isSuccess;
}

public class UM_InAppPurchaseManager : SA.Common.Pattern.Singleton<UM_InAppPurchaseManager>
{
	// The store answers unpaid unless a test sets this true.
	public bool PaidForTest;

	public event Action<UM_BillingConnectionResult> OnServiceConnected;
	public event Action<UM_PurchaseResult> OnPurchaseFinished;

	public static UM_InAppPurchaseManager Client => Instance;

	public void Connect()
	{
		Debug.Log("Billing: connected");
		UM_BillingConnectionResult result = new UM_BillingConnectionResult();
		result.isSuccess = true;
		if (OnServiceConnected != null)
		{
			OnServiceConnected(result);
		}
	}

	public void Purchase(string productId)
	{
		UM_PurchaseResult result = new UM_PurchaseResult();
		result.isSuccess = PaidForTest;
		Debug.Log("Billing: purchase " + productId + (PaidForTest ? " paid" : " not paid"));
		if (OnPurchaseFinished != null)
		{
			OnPurchaseFinished(result);
		}
	}
}

// Game services ------------------------------------------------------------------------------

public enum UM_ConnectionState
{
	DISCONNECTED,
	CONNECTED
}

public enum UM_TimeSpan
{
	ALL_TIME
}

public enum UM_CollectionType
{
	GLOBAL
}

public class UM_Score
{
	public int Rank;
}

// This player is the only one on its boards.
public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
	private readonly Dictionary<string, long> scores = new Dictionary<string, long>();

	public UM_ConnectionState ConnectionSate
	{
		get
		{
			return UM_ConnectionState.CONNECTED;
		}
	}

	public void SubmitScore(string leaderboardId, long score)
	{
		scores[leaderboardId] = score;
	}

	public void ShowLeaderBoardUI(string leaderboardId)
	{
		long score;
		if (scores.TryGetValue(leaderboardId, out score))
		{
			Debug.Log("Leaderboard " + leaderboardId + ": 1. this player " + score);
		}
		else
		{
			Debug.Log("Leaderboard " + leaderboardId + ": no scores");
		}
	}

	// Rank 1 once a score was submitted to that board, 0 before.
	public UM_Score GetCurrentPlayerScore(string leaderboardId, UM_TimeSpan span, UM_CollectionType collection)
	{
		UM_Score result = new UM_Score();
		result.Rank = scores.ContainsKey(leaderboardId) ? 1 : 0;
		return result;
	}
}

// Ads ----------------------------------------------------------------------------------------

public static class GoogleMobileAd
{
	// A rewarded video is always ready; watching it shows nothing here.
	public static bool IsRewardedVideoReady
	{
		get
		{
			return true;
		}
	}
}

// Push ---------------------------------------------------------------------------------------

public class GoogleCloudMessageService : SA.Common.Pattern.Singleton<GoogleCloudMessageService>
{
	public void InitOneSignalNotifications()
	{
		Debug.Log("Push: notifications set up");
	}
}

// Analytics ----------------------------------------------------------------------------------

public static class FirebaseAnalytics
{
	public static void Init()
	{
		Debug.Log("Analytics: initialized");
	}

	public static void LogEvent(string name, Dictionary<string, object> parameters)
	{
		List<string> pairs = new List<string>();
		if (parameters != null)
		{
			foreach (KeyValuePair<string, object> pair in parameters)
			{
				pairs.Add(pair.Key + "=" + pair.Value);
			}
		}
		Debug.Log("Analytics: " + name + " {" + string.Join(", ", pairs) + "}");
	}
}

// Base class of the iOS native-features sample scripts (IAP_Init derives from it).
public class BaseIOSFeaturePreview : MonoBehaviour
{
}
