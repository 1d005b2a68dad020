/*
 * Maps a value from a named [_Min, _Max] range onto 0 to 1 and reads a curve there, either to get
 * a probability, roll a pass, or draw a random value shaped by the curve.
 */
using UnityEngine;

[System.Serializable]
public class Distribution
{
	[System.Serializable]
	public class ValueSpace
	{
		public string _Name;
		public float _Min;
		public float _Max;
		
		public float Size { get { return _Max - _Min; } }
		
		public float Normalise(float v)
		{
			return (v - _Min)/Size;
		}
	}
	
	public ValueSpace _ValueSpace;
	public AnimationCurve _Data;
	
	public float Sample(float v)
	{
		float normalisedInput = _ValueSpace.Normalise(v);
		return _Data.Evaluate(normalisedInput);
	}
	
	public bool Pass(float v)
	{
		return Random.value < Sample(v);
	}
	
	/// <summary>
	/// Accepts a uniform v with probability equal to the curve at v, then scales it into the range;
	/// for example min 10, max 20 and v 0.3 give 13.
	/// </summary>
	public float GetValue()
	{
		float v;
		do
		{
			v = Random.value;
		} while (_Data.Evaluate(v) < Random.value);
		
		return _ValueSpace._Min + v*_ValueSpace.Size;
	}
}
