/*
 * Mesh effect that colours a Graphic (a Text label) with a vertical gradient: the top of the mesh
 * takes the colour at time 0 of EffectGradient and the bottom the colour at time 1; each vertex keeps
 * its alpha. Setting EffectGradient redraws the Graphic.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Belsaro
{
	public class Gradient : BaseMeshEffect
	{
		[SerializeField]
		private UnityEngine.Gradient _effectGradient = new UnityEngine.Gradient();

		public UnityEngine.Gradient EffectGradient
		{
			get { return _effectGradient; }
			set
			{
				_effectGradient = value;
				if (graphic != null)
				{
					graphic.SetVerticesDirty();
				}
			}
		}

		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive() || vh.currentVertCount == 0)
			{
				return;
			}
			UIVertex vertex = new UIVertex();
			float top = float.MinValue;
			float bottom = float.MaxValue;
			for (int i = 0; i < vh.currentVertCount; i++)
			{
				vh.PopulateUIVertex(ref vertex, i);
				top = Mathf.Max(top, vertex.position.y);
				bottom = Mathf.Min(bottom, vertex.position.y);
			}
			float height = top - bottom;
			for (int i = 0; i < vh.currentVertCount; i++)
			{
				vh.PopulateUIVertex(ref vertex, i);
				Color color = _effectGradient.Evaluate(height > 0 ? (top - vertex.position.y) / height : 0f);
				color.a = vertex.color.a / 255f;
				vertex.color = color;
				vh.SetUIVertex(vertex, i);
			}
		}
	}
}
