/*
 * Gives one chair its element, its two shader colours, its particle effect and whether it is
 * selected. SetController gives it a number and its first element, and NewElem picks a new element
 * each round. Each instance watches mouse clicks in Update: a click on one of its own child
 * objects selects it, and a click on another chair makes it see-through. MainController reads
 * isSelected to learn the player's choice. Every colour or alpha change goes through ColorChange,
 * which rebuilds the material on every child renderer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ColorControl : MonoBehaviour
{
    public Color32 C1;
    public Color32 C2;
    public ParticleSystem particles;
    MainController MC;
    byte alphaTransparent = 48;
    byte alphaOpaque = 255;
    int _controlNumber;
    public int controlNumber { get { return _controlNumber; } }
    Material _mat;
    bool selected;
    public bool isSelected { get { return selected; } }
    Element _elem;
    public Element elem { get { return _elem; } }

    /// <summary>
    /// Runs only once, because MC is set on the first call. A heal chair gets HEAL and a still
    /// particle system; any other chair gets a random element.
    /// </summary>
    public void SetController(MainController mc, int num, bool isHeal = false)
    {
        if (MC == null)
        {
            MC = mc;
            _controlNumber = num;
            if (isHeal) {
                NewElem(false);
            }
            else {
                NewElem();
            }
            MakeOpaque();
        }
    }

    /// <summary>
    /// The particle gravity depends on the element's position in Element.list: LIGHT (index 0)
    /// gives -0.5, and DARK (index 5) gives -0.5 + 1.0 = 0.5. A HEAL chair gets no particles at
    /// all.
    /// </summary>
    public void NewElem(bool random = true)
    {
        if (random)
        {
            _elem = Element.GetRandom();
        }
        else
        {
            _elem = Element.HEAL;
        }

        C1 = _elem.color;
        C2 = Color.gray;
        var main = particles.main;
        if (random)
        {
            main.gravityModifier = -0.5f + 0.2f * Element.list.IndexOf(_elem);
            main.startColor = (Color)C1;
            particles.Play();
        }
        else
        {
            particles.Pause();
            particles.Clear();
        }
        ColorChange();
    }

    void Update()
    {

        // Clicks over UI elements are ignored, so pressing a button never changes the selection.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (!EventSystem.current.IsPointerOverGameObject() && Physics.Raycast(ray, out RaycastHit hit))
            {
                // A click on one of this chair's own child colliders selects this chair. A click
                // on an object whose parent is named exactly "Chair" deselects it and fades it.
                // Because Confirm takes the last selected chair, at most one selected chair is
                // expected at a time.
                if (hit.transform.parent == transform)
                {
                    MakeOpaque(true);
                }
                else if (hit.transform.parent != null && hit.transform.parent.name.CompareTo("Chair") == 0)
                {
                    MakeTransparent();
                }
            }
        }
    }
    public void MatChange()
    {
        // The first colour has a random hue at full saturation and brightness. The second is the
        // same kind of colour at a quarter of the brightness. Both keep full alpha.
        C1 = Random.ColorHSV(0, 1, 1, 1, 1, 1); //random color
        C2 = Random.ColorHSV(0, 1, 1, 1, 0.25f, 0.25f); //random color
        ColorChange();
    }

    public void ColorChange(Color32 color1, Color32 color2)
    {
        C1 = color1;
        C2 = color2;
        ColorChange();
    }

    public void ColorChange(Color32 color1)
    {
        C1 = color1;
        ColorChange();
    }

    public void ColorChange()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            _mat = new Material(Resources.Load<Material>("Material/ChairMat")); //getting assetfile
            _mat.SetColor("_Color1", C1); //passing C1 var to shader color 1
            _mat.SetColor("_Color2", C2); //passing C2 var to shader color 2
            Destroy(transform.GetChild(i).GetComponent<Renderer>().material); //freeing the material it replaces
            transform.GetChild(i).GetComponent<Renderer>().material = _mat; //setting custom material to material
        }
    }

    public void MakeTransparent()
    {
        particles.Pause();
        particles.Clear();
        selected = false;
        C1.a = alphaTransparent;
        C2.a = alphaTransparent;
        ColorChange();
    }

    public void MakeOpaque(bool select = false)
    {
        // The HEAL chair's particles stay paused even when it is shown opaque.
        if (_elem != Element.HEAL)
        {
            particles.Play();
        }
        // Without an argument this also clears the selection, which SetUpPlayer relies on to reset
        // every chair before the next player's turn.
        selected = select;
        C1.a = alphaOpaque;
        C2.a = alphaOpaque;
        ColorChange();
    }
}
