/*
 * Declares a callback that receives a GameObject and a resource object.
 */
using UnityEngine;

namespace ObjectManager
{
	public delegate void AsyncObjectCall(GameObject go, object resourceObject);
}
