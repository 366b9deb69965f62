/*
 * Turns the Image's quad into a triangle fan (a solid disc or sector) or a ring of quads, with UVs
 * mapped onto the sprite, and limits clicks to that shape. ModifyMesh rebuilds the mesh and also
 * stores the outer and inner edge points in two lists. IsRaycastLocationValid later reads those
 * lists for an even-odd crossing test, so hit testing always follows the last built mesh. Awake
 * must run before either method, since it creates the lists and finds the Image. Update keeps
 * thickness within half the rect width.
 */
namespace Belsaro
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    [RequireComponent(typeof(Image))]
    [AddComponentMenu("UI/Custom/UICircleImage")]
    public class UICircleImage : UnityEngine.UI.BaseMeshEffect, ICanvasRaycastFilter
    {

        [Tooltip("圆形或扇形填充比例")]
        [Range(0, 1)]
        public float fillPercent = 1;
        [Tooltip("是否填充圆形")]
        public bool fill = true;
        [Tooltip("圆环宽度")]
        public float thickness = 5;
        [Tooltip("圆形")]
        [Range(3, 100)]
        public int segements = 30;

        //设置扇形时，产生的顶点之外的圆形区域的内外顶点
        protected UnityEngine.UI.Image image;
        /// <summary>
        /// Edge points of the last built mesh in local coordinates, written by ModifyMesh and read
        /// by the hit test; the inner list stays empty in filled mode.
        /// </summary>
        private List<Vector3> innerVertices;
        private List<Vector3> outterVertices;

        void Awake()
        {
            innerVertices = new List<Vector3>();
            outterVertices = new List<Vector3>();
            image = GetComponent<Image>();
        }

        /// <summary>
        /// Runs every frame, so a thickness below zero or beyond half the rect width is pulled
        /// back; with width 100, a thickness of 80 becomes 50.
        /// </summary>
        void Update()
        {
            //实时更新圆环的宽度
            thickness = Mathf.Clamp(thickness, 0, image.rectTransform.rect.width / 2);
        }

        public override void ModifyMesh(UnityEngine.UI.VertexHelper vh)
        {
            vh.Clear();
            innerVertices.Clear();
            outterVertices.Clear();
            // Angle step in radians: 30 segments give 12 degrees each.
            float eachAngel = 360 * Mathf.Deg2Rad / segements;
            // Number of edge points kept, truncated toward zero: 30 segments at 0.5 give 15, and
            // at 0.02 give 0.
            int count = (int)(segements * fillPercent);
            float width = image.rectTransform.rect.width;
            float height = image.rectTransform.rect.height;
            // The radius is pivot.x times width, measured from the pivot, which is the local
            // origin; pivot 0.5 and width 100 give 50.
            float outterRadius = image.rectTransform.pivot.x * width;
            float innerRadius = image.rectTransform.pivot.x * width - thickness;
            //根据UV计算
            Vector4 outerUV = image.overrideSprite != null ? UnityEngine.Sprites.DataUtility.GetOuterUV(image.overrideSprite) : Vector4.zero;
            // Maps a local position onto the sprite's UV rect: the origin goes to the UV centre,
            // and one rect width spans the full UV width. With no sprite, every UV is zero.
            float uvCenterX = (outerUV.x + outerUV.z) * 0.5f;
            float uvCenterY = (outerUV.y + outerUV.w) * 0.5f;
            float uvScaleX = (outerUV.z - outerUV.x) / width;
            float uvScaleY = (outerUV.w - outerUV.y) / height;

            float currAngel = 0;
            //是否为实心圆
            if (fill)
            {
                //添加圆心顶点
                Vector2 p = Vector2.zero;
                // Index 0 is the centre, and the edge points take indices 1 to count.
                int vertCount = count + 1;
                UIVertex uiVertex = new UIVertex();
                uiVertex.color = image.color;
                uiVertex.position = p;
                uiVertex.uv0 = new Vector2(p.x * uvScaleX + uvCenterX, p.y * uvScaleY + uvCenterY);
                vh.AddVert(uiVertex);
                //外圆增加顶点
                for (int i = 1; i < vertCount; i++)
                {
                    float cosA = Mathf.Cos(currAngel);
                    float sinA = Mathf.Sin(currAngel);
                    p = new Vector2(cosA* outterRadius, sinA * outterRadius);
                    currAngel += eachAngel;
                    uiVertex = new UIVertex();
                    uiVertex.color = image.color;
                    uiVertex.position = p;
                    uiVertex.uv0 = new Vector2(p.x * uvScaleX + uvCenterX, p.y * uvScaleY + uvCenterY);
                    vh.AddVert(uiVertex);
                    outterVertices.Add(p);
                }
                //添加三角形顶点
                int vCount = count * 3;
                // Fans consecutive edge points around the centre, making count minus one
                // triangles; 15 edge points give 14 triangles.
                for (int i = 0, vIdx = 1; i < vCount - 3; i += 3, vIdx++)
                {
                    vh.AddTriangle(vIdx, 0, vIdx + 1);
                }

                // Only a full circle joins the last edge point back to index 1 to close the disc.
                if (fillPercent == 1)
                {
                    vh.AddTriangle(vertCount - 1, 0, 1);
                }
                else
                {
                    // A sector's edge runs back through the centre, so its hit polygon does too.
                    outterVertices.Add(Vector2.zero);
                }
            }
            else
            {
                //不填充为扇形，和实心圆的区别在于顶点要加两倍，并且不能再有圆心点
                int vertCount = count * 2;
                // Each angle adds an inner point at an even index, followed by its outer point at
                // the next odd index.
                for (int i = 0; i < vertCount; i += 2)
                {
                    float cosA = Mathf.Cos(currAngel);
                    float sinA = Mathf.Sin(currAngel);
                    currAngel += eachAngel;
                    Vector2 p = new Vector3(cosA * innerRadius, sinA * innerRadius);

                    UIVertex uiVertex = new UIVertex();
                    uiVertex.color = image.color;
                    uiVertex.position = p;
                    uiVertex.uv0 = new Vector2(p.x * uvScaleX + uvCenterX, p.y * uvScaleY + uvCenterY);
                    vh.AddVert(uiVertex);
                    innerVertices.Add(p);

                    p = new Vector3(cosA * outterRadius, sinA * outterRadius);
                    uiVertex = new UIVertex();
                    uiVertex.color = image.color;
                    uiVertex.position = p;
                    uiVertex.uv0 = new Vector2(p.x * uvScaleX + uvCenterX, p.y * uvScaleY + uvCenterY);
                    vh.AddVert(uiVertex);
                    outterVertices.Add(p);
                }

                //添加1个三角形中有三个顶点，添加2个扇形顶点，顶点数量为实心圆的6倍
                int vCount = count * 3 * 2;
                // Each pair of triangles fills the quad between one angle's inner and outer points
                // and the next angle's points.
                for (int i = 0, vIdx = 0; i < vCount - 6; i += 6, vIdx += 2)
                {
                    vh.AddTriangle(vIdx + 1, vIdx, vIdx + 3);
                    vh.AddTriangle(vIdx, vIdx + 2, vIdx + 3);
                }

                if (fillPercent == 1)
                {
                    // For a full ring, the last pair is joined back to the first pair at indices 0
                    // and 1.
                    vh.AddTriangle(vertCount - 1, vertCount - 2, 1);
                    vh.AddTriangle(vertCount - 2, 0, 1);
                }
            }
        }

        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            // Without a sprite, every point counts as a hit.
            if (image.overrideSprite == null)
            {
                return true;
            }

            //将鼠标位置转为局部坐标
            Vector2 localPosition;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(image.rectTransform, screenPoint, eventCamera, out localPosition);

            // Uses the stored edge lists, so before the first mesh build both lists are empty and
            // no point is accepted.
            return Contains(localPosition, outterVertices, innerVertices);
        }

        private bool Contains(Vector2 p, List<Vector3> outterVertices, List<Vector3> innerVertices)
        {
            int crossNumber = 0;
            //内圆检查是否在内圆以内
            RayCrossing(p, innerVertices, ref crossNumber);
            //计算外圆,处理圆形选中的问题
            RayCrossing(p, outterVertices, ref crossNumber);
            // Even-odd rule: a point inside the inner polygon is also inside the outer one, so
            // their parities cancel and ring holes reject clicks; in filled mode only the outer
            // polygon counts.
            return (crossNumber & 1) == 1;
        }

        //射线法来判断某个顶点是否在圆或者扇形内
        private void RayCrossing(Vector2 p, List<Vector3> vertices, ref int crossNumber)
        {
            // Counts the edges crossed by a horizontal ray from p toward +x. The modulo joins the
            // last point back to the first, and the half-open y test keeps a shared vertex from
            // being counted twice.
            for (int i = 0, count = vertices.Count; i < count; i++)
            {
                //起点(x1,y1)
                Vector3 vertixe1 = vertices[i];
                //终点(x2,y2)
                Vector3 vertixe2 = vertices[(i + 1) % count];
                //判断两点是否在射线的两侧
                if ((vertixe1.y <= p.y && vertixe2.y > p.y) ||
                    (vertixe1.y > p.y && vertixe2.y <= p.y))
                {
                    //计算x=((p.y-y1)/(y2-y1))*(x2-x1)+x1,（y2-y1）不可能为0，因为分子中的条件已经限制了y1和y2不可能相等。
                    //p.x<x直接
                    if (p.x < (vertixe1.x + ((p.y - vertixe1.y) / (vertixe2.y - vertixe1.y)) * (vertixe2.x - vertixe1.x)))
                    {
                        crossNumber++;
                    }
                }
            }
        }
    }


}
