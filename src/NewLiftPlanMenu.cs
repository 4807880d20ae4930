/*
 * Exposes the current text of three serialized TextMeshPro input fields holding a new lift plan's
 * name, description and customer.
 */
using UnityEngine;
using TMPro;

public class NewLiftPlanMenu : MonoBehaviour
{
	[SerializeField] private TMP_InputField liftPlanName;
	[SerializeField] private TMP_InputField liftPlanDescription;
	[SerializeField] private TMP_InputField liftPlanCustomer;

	public string GetLiftPlanName()
	{
		return liftPlanName.text;
	}

	public string GetLiftPlanDescription()
	{
		return liftPlanDescription.text;
	}

	public string GetLiftPlanCustomer()
	{
		return liftPlanCustomer.text;
	}
}
