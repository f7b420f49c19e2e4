/*
 * At Awake, assigns render queues to this renderer's materials, pairing them by index; any extra
 * materials or queue entries are skipped.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour
{
    [UnityEngine.SerializeField]
    protected int[] m_queues = new int[]
	{
		3000
	};

	protected void Awake()
	{
		UnityEngine.Material[] materials = base.renderer.materials;
		for (int i = 0; i < materials.Length && i < this.m_queues.Length; i++)
		{
			materials[i].renderQueue = this.m_queues[i];
		}
	}
}
