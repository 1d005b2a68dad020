/*
 * Declares an empty component with no fields, methods or behaviour of its own.
 */
using UnityEngine;
using com.adjust.sdk;

public class InitialiseAdX : MonoBehaviour 
{
}
