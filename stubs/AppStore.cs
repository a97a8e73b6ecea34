// Stand-in for the app store's in-app purchases: there is no store here, so every purchase answers
// unpaid. Only a test's own call to AnswerPaidForTest makes it answer paid.
using UnityEngine;

public static class AppStore
{
	static bool answerPaid;

	public static void AnswerPaidForTest(bool paid)
	{
		answerPaid = paid;
	}

	/// <summary>True when the purchase was paid.</summary>
	public static bool BuyProduct(string productId)
	{
		Debug.Log("Store: " + productId + (answerPaid ? " paid" : " not paid"));
		return answerPaid;
	}
}
