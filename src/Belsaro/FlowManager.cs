/*
 * Shows short-lived flows (toasts): AddFlow puts the flow in the float layer and shows it, and hides
 * it FLOW_SHOW_TIME seconds later; the flow's OnHide returns it to its pool.
 */
using System.Collections;
using UnityEngine;

namespace Belsaro
{
	public class FlowManager : SingletonBehaviour<FlowManager>
	{
		private const float FLOW_SHOW_TIME = 2f;

		public void AddFlow(UITemplate flow)
		{
			LayerManager.Instance.addToLayer(flow, LayerType.FLOAT);
			flow.SetVisible(true);
			StartCoroutine(_HideFlow(flow));
		}

		private IEnumerator _HideFlow(UITemplate flow)
		{
			yield return new WaitForSeconds(FLOW_SHOW_TIME);
			flow.SetVisible(false);
		}
	}
}
