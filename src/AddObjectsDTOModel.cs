/*
 * Serializable record of an addable object's file, category, pricing and default length, width and
 * depth.
 */
using System;

[Serializable]
public class AddObjectsDTOModel {
	public string filename;
	public string category;
	public string subCategory;
	public int pricingTier;
	public int price;
	public float defaultL;
	public float defaultW;
	public float defaultD;
}
