/*
 * Singleton asset that holds a normal and a metal material for each of helmet, sword and shield.
 */
using UnityEngine;
using MaterialData = WarriorCollection.MaterialData;

public class MetalOrStandardMaterial : SingletonAsset<MetalOrStandardMaterial>
{
	public Material normalHelmet;
		
	public Material normalSword;
	
	public Material normalSheild;
	
	public Material metalHelmet;
		
	public Material metalSword;

	public Material metalSheild;
}
