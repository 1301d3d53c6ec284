/*
 * Lets the player paint filled circles onto a texture drawn on a quad. Each stroke is also drawn
 * into a main pixel mask and into additional masks, which can be flipped horizontally, vertically
 * or both to serve mirrored copies. Awake builds the texture, the material and four quad meshes
 * that differ only in UV layout. Start then allocates the masks, so SetReverseMask and GetMask
 * need Start to have run. Each Update paints while the joystick button is held, logs every painted
 * point in a deque, and can later erase those points oldest-first at a fixed rate. Events go to
 * this component's subscribers and to every registered MousePaintCopy, and LateUpdate uploads the
 * texture once per changed frame.
 */
using Nito;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs in the editor as well, but Update returns at once unless the application is playing, so
/// edit mode only builds the texture, meshes and masks.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(DPEntity), typeof(MeshFilter), typeof(MeshRenderer))]
[AddComponentMenu("DP2/Mouse Paint")]
public class MousePaint : MonoBehaviour
{
	/// <summary>
	/// Selects the bumped specular shader in Awake; normalMap is bound as _BumpMap only when it is
	/// not null.
	/// </summary>
	public bool UseNormalMap;
    public Texture2D normalMap;

    /// <summary>
    /// When set, its size overrides TextureWidth and TextureHeight and its pixels seed the paint
    /// texture, so it must be readable from script for GetPixels32.
    /// </summary>
    public Texture2D CustomTexture;
    public int TextureWidth = 128;
    public int TextureHeight = 128;
    /// <summary>
    /// When on, each painted point, interpolated ones included, costs one unit of
    /// CurrentPaintAmount. Nothing is drawn at zero until a removal pass empties the history and
    /// refills the amount to MaxPaintAmount.
    /// </summary>
    public bool UsePaintAmount = true;
    public int CurrentPaintAmount = 5;
    public int MaxPaintAmount = 5;
    public int DrawRadius = 4;
    public Color DrawColor = Color.red;

    IntPtr paintTexturePtr;
    protected Texture2D paintTexture;
    /// <summary>
    /// Primary mask, handed to this object's DPEntity in Start and painted in step with the
    /// texture.
    /// </summary>
    protected PixelMask mask;
	
	// mascaras de rebatimento para o reflexo funcionar corretamente
	public int NumAdditionalMask = 1;
	/// <summary>
	/// One mask per copy slot, indexed by MousePaintCopy.MaskNum; the length is fixed to
	/// NumAdditionalMask in Start.
	/// </summary>
	protected PixelMask[] masks;
	/// <summary>
	/// Per-slot flip flags written by SetReverseMask; with both false, DoPaint draws that slot
	/// unflipped.
	/// </summary>
	protected bool[] reverseMask;
	protected bool[] reverseMaskV;

    /// <summary>
    /// Pixel buffer used only in Awake to fill the initial texture.
    /// </summary>
    Color32[] paintData;
	
	/// <summary>
	/// Cleared by DisableMousePaint; while false, Update returns before reading any input.
	/// </summary>
	bool PodeDesenhar = true;

    /// <summary>
    /// All four share the same vertices and triangles; only their UVs differ, giving plain,
    /// horizontal, vertical and both-axis flips.
    /// </summary>
    Mesh mesh, meshRev, meshRevV, meshRevHV;

    /// <summary>
    /// Awake reads a MouseCursorJoystick from this camera, so it must be assigned before Awake;
    /// MousePos also uses it to cast rays when no cursor object is present.
    /// </summary>
    public Camera CameraPixelart;

    private MouseCursorJoystick mouseObject;

    // as cópias registradas aqui recebem os mesmos eventos
    public List<MousePaintCopy> copyList = new List<MousePaintCopy>();

    /// <summary>
    /// num must be below NumAdditionalMask, and Start must have allocated the arrays. DoPaint and
    /// CopyPos read these flags, so a copy's strokes and event positions follow what is set here.
    /// </summary>
    public void SetReverseMask(int num, bool stateH = false, bool stateV = false)
    {
        reverseMask[num] = stateH;
        reverseMaskV[num] = stateV;
    }

    public Texture2D GetPaintTexture()
    {
        return paintTexture;
    }

    public PixelMask GetMask(int i)
    {
        return masks[i];
    }

    public Mesh GetMesh()
    {
        return mesh;
    }

    /// <summary>
    /// U is swapped between left and right vertices, so the shared texture shows mirrored left to
    /// right.
    /// </summary>
    public Mesh GetMeshRev()
    {
        return meshRev;
    }

    /// <summary>
    /// V is swapped, so the texture shows upside down.
    /// </summary>
    public Mesh GetMeshRevV()
    {
        return meshRevV;
    }

    /// <summary>
    /// Both U and V are swapped, turning the texture 180 degrees.
    /// </summary>
    public Mesh GetMeshRevHV()
    {
        return meshRevHV;
    }

	/// <summary>
	/// The strings passed to BaseBehavior.AddListener in Awake must match this method name and
	/// DisableMousePaint's.
	/// </summary>
	void EnableMousePaint()
	{
		PodeDesenhar = true;
	}
	void DisableMousePaint()
	{
		PodeDesenhar = false;
	}
	
    /// <summary>
    /// OnPaint and OnPaintRemove receive world positions: the transform position plus the
    /// texture-local point.
    /// </summary>
    public delegate void PaintEvent();
    public event PaintEvent OnMouseEnter;
    public event PaintEvent OnMouseExit;
    public event PaintEvent OnMouseStartPaint;
    public event PaintEvent OnMouseEndPaint;
    public event PaintEvent OnPaintRemoveStart;
    public event PaintEvent OnPaintRemoveEnd;
    public delegate void PaintEvent2(Vector3 pos);
    public event PaintEvent2 OnPaintRemove;
    public event PaintEvent2 OnPaint;

    private void Awake()
    {
		BaseBehavior.AddListener(this.gameObject, "EnableMousePaint");
		BaseBehavior.AddListener(this.gameObject, "DisableMousePaint");
		
        // Throws if CameraPixelart is unassigned or has no MouseCursorJoystick, since the result
        // is used unguarded in Update.
        mouseObject = this.CameraPixelart.GetComponent<MouseCursorJoystick>();
        // Generate texture for drawing.
        if (CustomTexture != null)
        {
            TextureWidth = CustomTexture.width;
            TextureHeight = CustomTexture.height;

            paintTexture = new Texture2D(TextureWidth, TextureHeight, TextureFormat.RGBA32, false);
            paintTexture.filterMode = FilterMode.Point;

            int textureSize = TextureWidth * TextureHeight;
            paintData = new Color32[textureSize];
            Color32[] customData = CustomTexture.GetPixels32();
            // Copies exactly width times height pixels, which matches the array GetPixels32
            // returns because the size was taken from CustomTexture above.
            for (int i = 0; i < textureSize; i++)
            {
                paintData[i] = customData[i];
            }

            paintTexture.SetPixels32(paintData);
            // Uploads the seeded pixels; false skips mipmap generation, as the texture was created
            // without mipmaps.
            paintTexture.Apply(false);
        }
        else
        {
            paintTexture = new Texture2D(TextureWidth, TextureHeight, TextureFormat.RGBA32, false);
            paintTexture.filterMode = FilterMode.Point;

            int textureSize = TextureWidth * TextureHeight;
            paintData = new Color32[textureSize];
            for (int i = 0; i < textureSize; i++)
            {
                // A blank surface starts fully transparent, so the transparent and cutout shaders
                // show nothing until painted.
                paintData[i] = new Color32(0, 0, 0, 0);
            }

            paintTexture.SetPixels32(paintData);
            paintTexture.Apply(false);
        }
        paintTexturePtr = this.paintTexture.GetNativeTexturePtr();

        MeshRenderer renderer = this.GetComponent<MeshRenderer>();
		
		//adicionado normal map a escrita da mascara pra que o sombreamento normal 
		//pareça de maior qualidade quando o player andar emcima da água
		if(UseNormalMap){
			// Shader.Find returns null for shaders not included in the build, so both DP shaders
			// must be shipped with the game.
			renderer.sharedMaterial = new Material(Shader.Find("DP/Cutout/Bumped Specular"));
	        renderer.sharedMaterial.mainTexture = paintTexture;
	        if(normalMap != null) renderer.sharedMaterial.SetTexture ("_BumpMap", normalMap);
			
		}else{
			renderer.sharedMaterial = new Material(Shader.Find("DP/UnlitTransparentColor"));
        	renderer.sharedMaterial.mainTexture = paintTexture;
		}

        MeshFilter meshFilter = this.GetComponent<MeshFilter>();

        this.mesh = new Mesh();
        // The mesh is bound before SetupMesh fills it; copies take the flipped meshes through the
        // getters instead.
        meshFilter.sharedMesh = this.mesh;

        this.meshRev = new Mesh();
        this.meshRevV = new Mesh();
        this.meshRevHV = new Mesh();
        // Must run after all four meshes exist and after TextureWidth and TextureHeight are final,
        // because the quad is sized in those units.
        this.SetupMesh();
    }

    public void Start()
    {
        //DPEntity attached
        this.GetComponent<DPEntity>().mask = this.mask = new PixelMask(paintTexture, 0, 0);
		// Changing NumAdditionalMask after this point would make the loops in DoPaint and
		// LateUpdate disagree with the array lengths.
		this.masks = new PixelMask[NumAdditionalMask];
        this.reverseMask = new bool[NumAdditionalMask];
        this.reverseMaskV = new bool[NumAdditionalMask];

		for(int i=0; i<NumAdditionalMask; i++){
            this.masks[i] = new PixelMask(paintTexture, 0, 0);
            this.reverseMask[i] = false;
            this.reverseMaskV[i] = false;
        }
    }

    private uint ColorToUInt(Color32 color)
    {
        return (uint)((color.a << 24) | (color.r << 16) | (color.g << 8) | (color.b << 0));
    }

    /// <summary>
    /// Draws one circle of DrawColor at a texture-local point into the texture, the main mask and
    /// every additional mask. RemoveMousePos erases by calling this with DrawColor set to clear.
    /// For a flipped slot the x becomes width-1-x, so with width 128, x = 10 lands at 117.
    /// </summary>
    public virtual void DoPaint(Vector3 pos)
    {

        Tools.DrawFillCircle(paintTexture, (int)pos.x, (int)pos.y, DrawRadius, DrawColor);
        Tools.DrawFillCircle(mask, (int)pos.x, (int)pos.y, DrawRadius, DrawColor);

        for (int i = 0; i < NumAdditionalMask; i++)
        {
            // The four branches cover every combination of the two flags; both false falls through
            // to the unflipped draw.
            if (reverseMask[i] && !reverseMaskV[i])
            {
                Tools.DrawFillCircle(masks[i], (int)(paintTexture.width - 1 - pos.x), (int)pos.y, DrawRadius, DrawColor);
            }
            else if (!reverseMask[i] && reverseMaskV[i])
            {
                Tools.DrawFillCircle(masks[i], (int)pos.x, (int)(paintTexture.height - 1 - pos.y), DrawRadius, DrawColor);
            }
            else if (reverseMask[i] && reverseMaskV[i])
            {
                Tools.DrawFillCircle(masks[i], (int)(paintTexture.width - 1 - pos.x), (int)(paintTexture.height - 1 - pos.y), DrawRadius, DrawColor);
            }
            else
            {
                Tools.DrawFillCircle(masks[i], (int)pos.x, (int)pos.y, DrawRadius, DrawColor);
            }
        }
    }

    // o ponto no mundo da cópia, rebatido como a máscara dela
    Vector3 CopyPos(MousePaintCopy copy, Vector3 pos)
    {
        // Uses the flags stored through SetReverseMask for the copy's MaskNum, not the copy's own
        // IsReverse fields.
        if (reverseMask[copy.MaskNum])
            pos.x = paintTexture.width - 1 - pos.x;
        if (reverseMaskV[copy.MaskNum])
            pos.y = paintTexture.height - 1 - pos.y;
        // For example, a copy at (200,0), a 128-wide texture and point (10,5) flipped horizontally
        // gives (117,5), and the result is (317,5).
        return copy.transform.position + pos;
    }

    /// <summary>
    /// Appends a point with z forced to 0 and skips it only when it equals the newest stored point,
    /// so non-consecutive repeats are kept. The deque keeps paint order, with the oldest point at
    /// the front.
    /// </summary>
    void AdicionaMousePos(Vector3 pos)
    {
        Vector3 tempPos = new Vector3(pos.x, pos.y, 0);
        if (mousePositions.Count > 0)
        {
            if (mousePositions.PeekFromBack() != tempPos)
            {
                mousePositions.AddToBack(tempPos);
            }
        }
        else
        {
            mousePositions.AddToBack(tempPos);
        }
    }
    /// <summary>
    /// Stroke history: the back is the anchor for interpolation and spacing checks, and the front
    /// is erased first.
    /// </summary>
    Deque<Vector3> mousePositions = new Deque<Vector3>();
    /// <summary>
    /// Seconds per erased point; 1/90 erases about 90 points per second.
    /// </summary>
    public float RemoveTime = 1f / 90f;
	public int DistanceToInterpolate = 4;
	/// <summary>
	/// With UseRemoveWithSize, removal starts once the history holds more than this many points.
	/// </summary>
	public int MaxSizeToStartRemove = 50;
    /// <summary>
    /// With StartRemoveWithTime, the number of seconds the history must stay non-empty before
    /// removal is forced.
    /// </summary>
    public float StartRemoveTime = 2f;
    float StartRemoveTimer;
    public bool StartRemoveWithTime;
    /// <summary>
    /// Enables the per-frame RemoveMousePos(false) call, and the size and mouse-up triggers are
    /// checked only there.
    /// </summary>
    public bool StartRemove;
    public bool UseRemoveWithMouseUp = true;
    public bool UseRemoveWithSize;
    /// <summary>
    /// countclick rises on each release and currentclick copies it on each press. Interpolation
    /// runs only while they are equal, that is, within one held press.
    /// </summary>
    int countclick = 0;
    int currentclick = 0;
    private float dequeTimer;
    /// <summary>
    /// True while a removal pass is running; all three triggers are ignored until the history
    /// empties.
    /// </summary>
    bool podeRemover;
    /// <summary>
    /// Starts a removal pass when any enabled trigger fires, raising OnPaintRemoveStart once and
    /// resetting dequeTimer. It then erases points from the front at the rate set by RemoveTime.
    /// </summary>
    void RemoveMousePos(bool force = false)
    {
        if (UseRemoveWithSize && !podeRemover && mousePositions.Count > MaxSizeToStartRemove)
        {
            if (OnPaintRemoveStart != null)
                OnPaintRemoveStart();
            foreach (MousePaintCopy copy in copyList)
                copy.onPaintRemoveStart();
            podeRemover = true;
            dequeTimer = 0;
        }
        // Reads Unity's left mouse button directly rather than the joystick button used for
        // painting.
        if (UseRemoveWithMouseUp && !podeRemover && (mousePositions.Count > 0 && Input.GetMouseButtonUp(0)))
        {
            if (OnPaintRemoveStart != null)
                OnPaintRemoveStart();
            foreach (MousePaintCopy copy in copyList)
                copy.onPaintRemoveStart();
            podeRemover = true;
            dequeTimer = 0;
        }
        if (!podeRemover && force)
        {
            if (OnPaintRemoveStart != null)
                OnPaintRemoveStart();
            foreach (MousePaintCopy copy in copyList)
                copy.onPaintRemoveStart();
            podeRemover = true;
            dequeTimer = 0;
        }

        if (podeRemover)
        {
            dequeTimer += Time.deltaTime;
            // Removes as many points as the elapsed time covers and carries the remainder over.
            // With RemoveTime 1/90 and a 0.05 s frame, 4 points go and about 0.0056 s is kept.
            while (dequeTimer > RemoveTime)
            { //fica no while pra evitar remoções atrasadas caso o frame pula.
                dequeTimer -= RemoveTime;
                Vector3 pos = mousePositions.RemoveFromFront();
                // Draws with clear so DoPaint erases the circle from the texture and all masks;
                // the colour is restored afterward.
                Color ColorTMP = DrawColor;
                DrawColor = Color.clear;
                DoPaint(pos);
                if (OnPaintRemove != null)
                {
                    OnPaintRemove(this.transform.position + pos);
                }
                foreach (MousePaintCopy copy in copyList)
                    copy.onPaintRemove(CopyPos(copy, pos));
                DrawColor = ColorTMP;
                // Erasing a circle also clears pixels shared with neighbouring circles, so every
                // remaining point is repainted. Each removal therefore costs one draw per point
                // still stored.
                if (Redesenha && mousePositions.Count > 0)
                {
                    for (int i = 0; i < mousePositions.Count; i++)
                    {
                        pos = mousePositions.Get(i);
                        DoPaint(pos);
                    }
                }
                modificada = true;
                // The break stops the loop before RemoveFromFront could run on an empty deque.
                // Ending the pass refills the paint amount.
                if (mousePositions.Count < 1)
                {
                    podeRemover = false;
                    if (OnPaintRemoveEnd != null)
                        OnPaintRemoveEnd();
                    foreach (MousePaintCopy copy in copyList)
                        copy.onPaintRemoveEnd();
                    CurrentPaintAmount = MaxPaintAmount;
                    break;
                }
            }
        }
    }

    public bool Redesenha = true;
    /// <summary>
    /// Fills gaps between the newest stored point and pos with points DistanceToInterpolate apart;
    /// the caller paints pos itself. For example, from (0,0) to (20,0) with spacing 4, divisor is 5
    /// and i = 1..4 adds (4,0), (8,0), (12,0) and (16,0). DistanceToInterpolate must be greater
    /// than zero.
    /// </summary>
    void InterpolaMousePositions(Vector3 pos)
    {
        if (mousePositions.Count > 0)
        {
            Vector3 dist = pos - mousePositions.PeekFromBack();
            // The anchor is read before the loop because AdicionaMousePos moves the back of the
            // deque on each step.
            Vector3 backPos = mousePositions.PeekFromBack();
            // Integer division means gaps shorter than twice the spacing add no points.
            int divisor = (int)dist.magnitude / DistanceToInterpolate;
            for (int i = 1; i < divisor; i++)
            {
                Vector3 newPos = Vector3.Lerp(backPos, pos, i * (DistanceToInterpolate / dist.magnitude));
                if (UsePaintAmount)
                {
                    // Once the amount reaches zero, the loop keeps running but draws and records
                    // nothing more.
                    if (CurrentPaintAmount > 0)
                    {
                        DoPaint(newPos);
                        AdicionaMousePos(newPos);
                        if (OnPaint != null)
                        {
                            OnPaint(this.transform.position + newPos);
                        }
                        foreach (MousePaintCopy copy in copyList)
                            copy.onPaint(CopyPos(copy, newPos));
                        CurrentPaintAmount--;
                    }
                }
                else
                {
                    DoPaint(newPos);
                    AdicionaMousePos(newPos);
                    if (OnPaint != null)
                    {
                        OnPaint(this.transform.position + newPos);
                    }
                    foreach (MousePaintCopy copy in copyList)
                        copy.onPaint(CopyPos(copy, newPos));
                }
            }
        }
    }

    /// <summary>
    /// Each frame that changed, LateUpdate clears a rectangle under each of these entities in the
    /// texture and in every mask.
    /// </summary>
    public DPEntity[] ignoreEntities;
    public void Update()
    {

        if (!Application.isPlaying)
        {
            return;
        }


        if (!PodeDesenhar)
        {
            return;
        }

        //isso aqui soh permite o paint se o jogador esta em cima
        if (!mouseObject.Ativo())
        {
            return;
        }

        Vector3 posmousecorr = MousePos();

        //chama o evento de Mouse Enter e mouse exit
        if (mouseObject != null)
        {
            // Converts the cursor to texture-local pixel coordinates; this works because SetupMesh
            // makes one world unit equal one texel.
            Vector3 pos = posmousecorr - new Vector3(this.transform.position.x, this.transform.position.y, 0);
            // The check excludes the last column and row: with width 128, x = 126.9 is inside and
            // x = 127 is outside.
            if (pos.x < TextureWidth - 1 && pos.x >= 0 && pos.y < TextureHeight - 1 && pos.y >= 0)
            {
                // Edge detection, so enter and exit events fire once per crossing rather than
                // every frame.
                if (!EntrouUmaVez)
                {
                    Debug.Log("dentro");
                    EntrouUmaVez = true;
                    if (OnMouseEnter != null)
                    {
                        OnMouseEnter();
                    }
                    foreach (MousePaintCopy copy in copyList)
                        copy.onMouseEnter();
                }
            }
            else
            {
                if (EntrouUmaVez)
                {
                    Debug.Log("Saiu");
                    if (OnMouseExit != null)
                    {
                        OnMouseExit();
                    }
                    foreach (MousePaintCopy copy in copyList)
                        copy.onMouseExit();
                }
                EntrouUmaVez = false;
            }
        }





        // Paint texture if certain button is down.
        if (cInput.GetKey(mouseObject.GetJoyButton()))
        {
            Vector3 pos = posmousecorr - new Vector3(this.transform.position.x, this.transform.position.y, 0);

            if (pos.x < TextureWidth - 1 && pos.x >= 0 && pos.y < TextureHeight - 1 && pos.y >= 0)

            {

                //nova parte pra comparar o outro click com o ultimo.
                bool pode = true;
                // With UsePaintAmount, points closer than 2*DrawRadius to the newest stored point
                // are rejected, so a still cursor does not drain the amount. With radius 4, the
                // cursor must move 8 units.
                if (UsePaintAmount)
                {
                    if (mousePositions.Count > 0)
                    {
                        Vector3 dist = pos - mousePositions.PeekFromBack();
                        if (dist.magnitude < (2 * DrawRadius))
                            pode = false;
                    }
                }

                if (pode)
                {

                    // Fires on every frame a held press lands inside the texture and passes the
                    // spacing check, not only once per stroke.
                    if (OnMouseStartPaint != null)
                        OnMouseStartPaint();
                    foreach (MousePaintCopy copy in copyList)
                        copy.onMouseStartPaint();

                    modificada = true;

                    if (mask != null)
                    {
                        // On the press frame currentclick still holds the previous press's value,
                        // so the first point of a new stroke is not joined to the last stroke.
                        if (countclick == currentclick)
                        {
                            InterpolaMousePositions(pos);
                        }

                        if (UsePaintAmount)
                        {
                            if (CurrentPaintAmount > 0)
                            {
                                DoPaint(pos);
                                AdicionaMousePos(pos);
                                if (OnPaint != null)
                                {
                                    OnPaint(this.transform.position + pos);
                                }
                                foreach (MousePaintCopy copy in copyList)
                                    copy.onPaint(CopyPos(copy, pos));
                                CurrentPaintAmount--;
                            }
                        }
                        else
                        {
                            DoPaint(pos);
                            AdicionaMousePos(pos);
                            if (OnPaint != null)
                            {
                                OnPaint(this.transform.position + pos);
                            }
                            foreach (MousePaintCopy copy in copyList)
                                copy.onPaint(CopyPos(copy, pos));
                        }
                    }
                }
            }
        }
        // Checked after painting on purpose, so the press frame paints before currentclick is
        // synced.
        if (cInput.GetKeyDown(mouseObject.GetJoyButton()))
        {
            currentclick = countclick;
        }
        if (cInput.GetKeyUp(mouseObject.GetJoyButton()))
        {
            countclick++;
            if (OnMouseEndPaint != null)
                OnMouseEndPaint();
            foreach (MousePaintCopy copy in copyList)
                copy.onMouseEndPaint();
        }
        // The timer runs while the history is non-empty and resets only when it empties. Once it
        // passes StartRemoveTime, every frame forces removal, which is ignored while a pass is
        // already running.
        if (StartRemoveWithTime)
        {
            if (mousePositions.Count < 1)
            { //reseta o tempo se a mascara esta com tamanho = 0
                StartRemoveTimer = 0;
            }
            else
            {
                StartRemoveTimer += Time.deltaTime;
                if (StartRemoveTimer > StartRemoveTime)
                {
                    RemoveMousePos(true);
                }
            }
        }
        if (StartRemove)
        {
            RemoveMousePos(false);
        }
    }

    /// <summary>
    /// In play mode with a cursor object, the cursor supplies the position. Otherwise a camera ray
    /// is cast onto the z = 0 plane, and the origin is returned when the ray runs parallel to the
    /// plane or points away from it.
    /// </summary>
    public Vector3 MousePos()
    {
        if (Application.isPlaying && mouseObject != null)
        {
            return mouseObject.MousePos();
        }
        Ray ray = CameraPixelart.ScreenPointToRay(Input.mousePosition);
        Vector3 pos = new Vector3(0, 0, 0);
        
        Plane plane = new Plane(Vector3.forward, Vector3.zero);
        float enter = 0.0f;
        if (plane.Raycast(ray, out enter))
        {
            //Get the point that is clicked
            pos = ray.GetPoint(enter);
        }
        return pos;
    }

    /// <summary>
    /// Set whenever pixels change in Update; LateUpdate clears it after uploading.
    /// </summary>
    bool modificada;
    bool EntrouUmaVez;

	
    /// <summary>
    /// Runs after every Update, so painting and removal from all sources are uploaded once per
    /// frame. The rectangles are placed at the entity position minus this position minus the
    /// entity's origin.
    /// </summary>
    public void LateUpdate()
    {
        if (modificada)
        {
            if (this.ignoreEntities != null)
            {
                for (int i = 0; i < this.ignoreEntities.Length; i++)
                {
                    DPEntity en = this.ignoreEntities[i];
                    Tools.DrawFillRectangle(this.paintTexture, (int)(en.transform.position.x - this.transform.position.x - en.originX), (int)(en.transform.position.y - this.transform.position.y - en.originY), en.width, en.height, Color.clear);

                    Tools.DrawFillRectangle(this.mask, (int)(en.transform.position.x - this.transform.position.x - en.originX), (int)(en.transform.position.y - this.transform.position.y - en.originY), en.width, en.height, Color.clear);

                    for (int j = 0; j < NumAdditionalMask; j++)
                    {
                        Tools.DrawFillRectangle(this.masks[j], (int)(en.transform.position.x - this.transform.position.x - en.originX), (int)(en.transform.position.y - this.transform.position.y - en.originY), en.width, en.height, Color.clear);
                    }
                }
            }

            // Pushes the pixel changes to the GPU; false skips mipmap regeneration.
            this.paintTexture.Apply(false);
            modificada = false;
        }
    }

    /// <summary>
    /// Builds a quad from (0,0) to (TextureWidth,TextureHeight), one world unit per texel, which
    /// the pixel conversion in Update relies on. Normals point along -Z and tangents are zero.
    /// </summary>
    void SetupMesh()
    {
        float z = 0;

        Vector3[] vertices = new Vector3[] { new Vector3(0, 0, z), new Vector3(TextureWidth, 0, z), new Vector3(0, TextureHeight, z), new Vector3(TextureWidth, TextureHeight, z) };
        int[] triangles = new int[] { 0, 2, 1, 2, 3, 1 };
        Vector3[] normals = new Vector3[] { -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward };
        Vector2[] uv = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
        // Swaps U between the left and right vertices compared with uv above; the V and both-axis
        // sets below swap V, or both.
        Vector2[] uvRev = new Vector2[] { new Vector2(1, 0), new Vector2(0, 0), new Vector2(1, 1), new Vector2(0, 1) };
        Vector2[] uvRevV = new Vector2[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(0, 0), new Vector2(1, 0) };
        Vector2[] uvRevHV = new Vector2[] { new Vector2(1, 1), new Vector2(0, 1), new Vector2(1, 0), new Vector2(0, 0) };
        Vector4[] tangents = new Vector4[] { new Vector4(0, 0, 0, 0), new Vector4(0, 0, 0, 0), new Vector4(0, 0, 0, 0), new Vector4(0, 0, 0, 0) };

        this.mesh.vertices = vertices;
        this.mesh.normals = normals;
        this.mesh.tangents = tangents;
        this.mesh.uv = uv;
        this.mesh.triangles = triangles;

        this.meshRev.vertices = vertices;
        this.meshRev.normals = normals;
        this.meshRev.tangents = tangents;
        this.meshRev.uv = uvRev;
        this.meshRev.triangles = triangles;

        this.meshRevV.vertices = vertices;
        this.meshRevV.normals = normals;
        this.meshRevV.tangents = tangents;
        this.meshRevV.uv = uvRevV;
        this.meshRevV.triangles = triangles;

        this.meshRevHV.vertices = vertices;
        this.meshRevHV.normals = normals;
        this.meshRevHV.tangents = tangents;
        this.meshRevHV.uv = uvRevHV;
        this.meshRevHV.triangles = triangles;
    }
}
