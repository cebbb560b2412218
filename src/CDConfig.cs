/*
 * An empty class with no fields or methods.
 */
using UnityEngine;
using System.Xml.Serialization;


public class CDConfig
{
}
