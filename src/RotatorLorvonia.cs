/*
 * Spins this object's parent around its own vertical axis at 8 degrees per second.
 */
using System; using UnityEngine; using UnityScript.Lang;
[Serializable]
public class RotatorLorvonia : MonoBehaviour
{
	public RotatorLorvonia() {}
	public virtual void  Start()
	{
	}
	public virtual void  Update()
	{
		gameObject.transform.parent.Rotate(new Vector3(0f, 8 * Time.deltaTime, 0f));
	}
	public virtual void  Main()
	{
	}
}
