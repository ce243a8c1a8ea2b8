/*
 * Component with no behaviour; its only member is an empty Main method.
 */
using UnityEngine;

public class Minimap : MonoBehaviour
{
	
	public virtual void Main()
	{
	}
}
