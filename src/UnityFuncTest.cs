/*
 * Provides an on-screen test panel for two uFAction delegate fields. One field returns a string
 * and takes no arguments; the other maps a Vector3 to a Vector3. On each GUI event, OnGUI draws
 * one of two button panels, chosen by paramlessTest. Each button adds, removes, sets, checks,
 * clears or invokes methods on the matching field and prints results to the console.
 */
using UnityEngine;
using Fasterflect;
using System;


public class UnityFuncTest : MonoBehaviour 
{


	/// <summary>
	/// These empty subclasses fix the generic UnityFunc types to concrete ones; marked
	/// Serializable, they let Unity store the fields below.
	/// </summary>
	[Serializable]
	public class UnityFuncString : uFAction.UnityFunc<string> { }
	[Serializable]
	public class UnityVector3FuncVector3 : uFAction.UnityFunc<Vector3, Vector3> { }

	[uFAction.ShowDelegate("On Paramless", true, false)]
	public UnityFuncString onParamlessTest = new UnityFuncString();

	[uFAction.ShowDelegate("On Param", true, false)]
	public UnityVector3FuncVector3 onParamTest = new UnityVector3FuncVector3();

	/// <summary>
	/// Starts true, so the parameterless panel shows first; the top button of each panel switches
	/// to the other.
	/// </summary>
	bool paramlessTest = true;


	public string PublicParamlessMethod()
	{
		return "TestString";
	}

	string PrivateParamlessMethod()
	{
		return "PrivateParamlessMethod";
	}

	public static string StaticParamlessMethod()
	{
		return  "StaticParamlessMethod";
	}
	

	
	public Vector3 AddVector3One(Vector3 v)
	{
		print ("Vector to add: " + v.ToString());
		// When this is the only method set, invoking onParamTest with (1, 2, 3) returns (2, 3, 4).
		return v + Vector3.one;
	}


	void OnGUI()
	{
		if(paramlessTest) 
		{
			ParamlessTest();
		}
		else
		{
			ParamTest();
		}
		
		
	}
	void ParamTest()
	{
		if(GUILayout.Button("Switch to ParamlessTest")) {
			paramlessTest = true;
		}
		if(GUILayout.Button("Add public test method")) {
			onParamTest.Add(AddVector3One);
		}
		if(GUILayout.Button("Remove public test method")) {
			onParamTest.Remove(AddVector3One);
		}
		if(GUILayout.Button("Set public test method")) {
			onParamTest.Set(AddVector3One);
		}
		if(GUILayout.Button("is public test method contained?")) {
			print (onParamTest.Contains(AddVector3One));
		}
		if(GUILayout.Button("Clear delegate")) {
			onParamTest.Clear();
		}
		if(GUILayout.Button("invoke delegate with (1, 2, 3) and print the return value"))
		{
			print ("Return value: " + onParamTest.Invoke(new Vector3(1f, 2f, 3f)));
		}
	}
	void ParamlessTest()
	{
		if(GUILayout.Button("Switch to ParamTest")) {
			paramlessTest = false;
		}
		if(GUILayout.Button("Add public test method")) {
			onParamlessTest.Add(PublicParamlessMethod);
		}
		if(GUILayout.Button("Remove public test method")) {
			onParamlessTest.Remove(PublicParamlessMethod);
		}
		if(GUILayout.Button("Set public test method")) {
			onParamlessTest.Set(PublicParamlessMethod);
		}
		if(GUILayout.Button("is public test method contained?")) {
			print (onParamlessTest.Contains(PublicParamlessMethod));
		}
		if(GUILayout.Button("Clear delegate")) {
			onParamlessTest.Clear();
		}
		// Private and static methods are added here as well, so the delegate is tested with
		// targets other than public instance methods.
		if(GUILayout.Button("Add private test method")) {
			onParamlessTest.Add(PrivateParamlessMethod);
		}
		if(GUILayout.Button("Remove private test method")) {
			onParamlessTest.Remove(PrivateParamlessMethod);
		}
		if(GUILayout.Button("Add static test method")) {
			onParamlessTest.Add(StaticParamlessMethod);
		}
		if(GUILayout.Button("Invoke and print return value"))
		{
			print (onParamlessTest.Invoke());
		}
	}
}
