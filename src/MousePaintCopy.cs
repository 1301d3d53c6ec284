/*
 * Shows a mirrored copy of a MousePaint surface. It reuses that component's texture and one of its
 * flipped meshes, and gives its DPEntity the additional mask at MaskNum. Start writes its flip
 * flags into the source and registers this copy, after which the source calls the on* methods and
 * each one re-raises the matching event. Positions arrive already converted to this copy's world
 * space.
 */
using UnityEngine;

[RequireComponent(typeof(DPEntity), typeof(MeshFilter), typeof(MeshRenderer))]
[AddComponentMenu("DP2/Mouse Paint copy")]
public class MousePaintCopy : MonoBehaviour
{
    public MousePaint mousePaint;
    /// <summary>
    /// Slot in the source's additional masks; it must be below the source's NumAdditionalMask.
    /// Copies sharing a slot share one mask and one set of flags, and whichever Start runs last
    /// sets the flags.
    /// </summary>
    public int MaskNum;
    public bool IsReverseHorizontal;
    public bool IsReverseVertical;

    DPEntity dpe;

    public int TextureWidth = 128;
    public int TextureHeight = 128;

    public delegate void PaintEvent();
    public delegate void PaintEvent2(Vector3 pos);

    public event PaintEvent OnMouseEnter;
    public event PaintEvent OnMouseExit;
    public event PaintEvent OnMouseStartPaint;
    public event PaintEvent OnMouseEndPaint;
    public event PaintEvent OnPaintRemoveStart;
    public event PaintEvent OnPaintRemoveEnd;
    public event PaintEvent2 OnPaintRemove;
    public event PaintEvent2 OnPaint;

    /// <summary>
    /// The null check skips the call when the event has no subscribers, as in every on* method
    /// here.
    /// </summary>
    public void onPaint(Vector3 pos)
    {
        if (OnPaint != null)
            OnPaint(pos);
    }
    public void onPaintRemove(Vector3 pos)
    {
        if (OnPaintRemove != null)
            OnPaintRemove(pos);
    }
    public void onMouseEnter()
    {
        if (OnMouseEnter != null)
            OnMouseEnter();
    }
    public void onMouseExit()
    {
        if (OnMouseExit != null)
            OnMouseExit();
    }
    public void onMouseStartPaint()
    {
        if (OnMouseStartPaint != null)
            OnMouseStartPaint();
    }
    public void onMouseEndPaint()
    {
        if (OnMouseEndPaint != null)
            OnMouseEndPaint();
    }
    public void onPaintRemoveStart()
    {
        if (OnPaintRemoveStart != null)
            OnPaintRemoveStart();
    }
    public void onPaintRemoveEnd()
    {
        if (OnPaintRemoveEnd != null)
            OnPaintRemoveEnd();
    }

    /// <summary>
    /// Uses the source's texture and meshes, so the source's Awake must have created them, and its
    /// Start must have allocated the mask arrays used below.
    /// </summary>
    private void Start()
    {
        dpe = this.GetComponent<DPEntity>();

        MeshRenderer renderer = this.GetComponent<MeshRenderer>();
        // Always uses the unlit transparent shader, even when the source uses the normal-mapped
        // one.
        renderer.sharedMaterial = new Material(Shader.Find("DP/UnlitTransparentColor"));
        renderer.sharedMaterial.mainTexture = mousePaint.GetPaintTexture();

        MeshFilter meshFilter = this.GetComponent<MeshFilter>();

        // Chooses the mesh whose UV flip matches the two flags, the same four cases DoPaint uses
        // for the mask.
        if (IsReverseHorizontal && !IsReverseVertical)
        {
            meshFilter.sharedMesh = mousePaint.GetMeshRev();
        }
        else if (!IsReverseHorizontal && IsReverseVertical)
        {
            meshFilter.sharedMesh = mousePaint.GetMeshRevV();
        }
        else if (IsReverseHorizontal && IsReverseVertical)
        {
            meshFilter.sharedMesh = mousePaint.GetMeshRevHV();
        }
        else
        {
            meshFilter.sharedMesh = mousePaint.GetMesh();
        }

        mousePaint.SetReverseMask(this.MaskNum, this.IsReverseHorizontal, this.IsReverseVertical);

        dpe.mask = mousePaint.GetMask(this.MaskNum);
        // Registration comes last, so forwarded events arrive only after the mesh, flags and mask
        // are set.
        mousePaint.copyList.Add(this);
    }
}
