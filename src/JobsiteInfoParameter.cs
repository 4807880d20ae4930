/*
 * Plain parameter for jobsite details: sales contact fields, job number, PO, cost and rate
 * figures, free text, and load weight, capacity, boom, jib and load height values.
 */
using UnityEngine;

public class JobsiteInfoParameter : AbstractParameter
{
    public string salesPerson;
    public string phone;
    public string fax;
    public string email;

    public int jobNumber = 0;
    public string po;
    public float mobilizationCost = 0;
    public float hourlyRate = 0;

    public string other;

    public float loadweight;
    public float capacity;

	public float boom;
	public float jib;

	public float loadY;

}
