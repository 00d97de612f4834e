/*
 * Abstract analytics component whose virtual hooks for custom events, game start, game end and
 * product delivery only write a log line with their arguments, so a subclass that overrides one
 * replaces that logging.
 */
using Juicy;
using UnityEngine;

namespace DraneVan
{
	/// <summary>
	/// With order -31998, Unity runs a derived component's lifecycle methods before scripts with
	/// higher order values, and after PrivacySettingsPopUp at -32000.
	/// </summary>
	[DefaultExecutionOrder(-31998)]
	[AddComponentMenu("JalvaTixInternal/AnalyticsManagerBase")]
	public abstract class AnalyticsManagerBase : MonoBehaviour
	{
		public virtual void SendEvent(string eventName, params EventProperty[] eventProperties)
		{
			JalvaTixLog.Log(EventProperty.AddToString("AnalyticsManagerBase : this = " + this + " : SendEvent : eventName = " + eventName, eventProperties));
		}

		public virtual void NotifyGameStart(int level)
		{
			JalvaTixLog.Log("AnalyticsManagerBase : this = " + this + " : GameStart : level = " + level);
		}

		public virtual void NotifyGameEnd(int score, bool success, int level, float gameDurationInSeconds, int gamesCount)
		{
			JalvaTixLog.Log("AnalyticsManagerBase : this = " + this + " : GameEnd : score = " + score + " | success = " + success.ToString() + " | level = " + level + " | gameDurationInSeconds " + gameDurationInSeconds + " | gamesCount = " + gamesCount);
		}

		public virtual void NotifyProductDelivery(ProductSummary productSummary)
		{
			// A null productSummary throws here, because productId is read without a check.
			JalvaTixLog.Log("AnalyticsManagerBase : this = " + this + " : NotifyProductDelivery : productId = " + productSummary.productId);
		}
	}
}
