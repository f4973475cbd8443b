/*
 * One digit wheel for entering a gift code. A container moves vertically one iconSize per digit,
 * and Code reads the digit from its position modulo 10. Dragging and the arrow buttons change only
 * a target height, which Update approaches smoothly before redrawing. Each frame the three icons
 * are placed around the nearest step, so the wheel appears endless with only three images.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GiftCodeTabSlot : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
   public float iconSize = 128;
   public Transform iconsContainer;
   public Image [] icons;
   public Image [] lines;

   public Button nextButton;
   public Button prevButton;

   /// <summary>
   /// Ten sprites, indexed by digit.
   /// </summary>
   public Sprite [] codeSprites;

   // Smoothers
   private float smoothToPosition;
   /// <summary>
   /// Velocity state that SmoothDamp carries between frames.
   /// </summary>
   private Vector3 smoothVelocity;

   public void Awake()
   {
       if(codeSprites == null || codeSprites.Length != 10)
       {
           Debug.LogError("Missing code sprites", this);
       }

       if(icons == null || icons.Length != 3)
       {
           Debug.LogError("Missing icons", this);
       }

       if(lines == null || lines.Length != 4)
       {
           Debug.LogError("Missing lines", this);
       }

       nextButton.onClick.AddListener(OnNextButtonClick);
       prevButton.onClick.AddListener(OnPrevButtonClick);
   }

   public int Code
   {
       get
       {
           // With iconSize 128, a position of -384 gives 3. A position of 256 gives -2, which the
           // check below turns into 8.
           int code = Mathf.RoundToInt(-iconsContainer.localPosition.y / iconSize) % 10;
           if(code < 0)
           {
               code += 10;
           }
           return code;
       }
   }

   public void Init()
   {
       iconsContainer.localPosition = Vector3.zero;
       smoothToPosition = 0;
       smoothVelocity = Vector3.zero;

       this.UpdateIcons();
   }

   private void OnNextButtonClick()
   {
       // Targets one step above the nearest step. From -384 that is -256, so the digit goes from 3
       // to 2; the previous button targets -512, which is digit 4.
       smoothToPosition = Mathf.Round(iconsContainer.localPosition.y / iconSize) * iconSize + iconSize;
   }

   private void OnPrevButtonClick()
   {
       smoothToPosition = Mathf.Round(iconsContainer.localPosition.y / iconSize) * iconSize - iconSize;
   }

   private void UpdateIcons()
   {
       int centerCode = Code;
       int aboveCode = (Code + 1) % 10;
       int belowCode = (Code > 0)? (Code - 1) : 9;
       float centerY = transform.position.y;
       float parentScale = transform.lossyScale.y;

       // Offsets the icons by the container position rounded to the nearest step, so the center
       // icon sits in the middle. At -384 it is placed at local 384.
       float py = -Mathf.Round(iconsContainer.localPosition.y / iconSize) * iconSize;
       float pIconSurfaceY = py + iconSize;
       float nIconSurfaceY = py - iconSize;
       
       icons[0].transform.localPosition = new Vector3(0, py, 0);
       // Scale is 1 at the slot center and 0.8 one icon height away in world units, hence the
       // lossyScale factor. Lerping is unclamped, so icons farther away keep shrinking.
       icons[0].transform.localScale = Vector3.one * Mathf.LerpUnclamped(1, 0.8F, Mathf.Abs(icons[0].transform.position.y - centerY) / (iconSize * parentScale));
       icons[0].sprite = codeSprites[centerCode];
       icons[1].transform.localPosition = new Vector3(0, nIconSurfaceY, 0);
       icons[1].transform.localScale = Vector3.one * Mathf.LerpUnclamped(1, 0.8F, Mathf.Abs(icons[1].transform.position.y - centerY) / (iconSize * parentScale));
       icons[1].sprite = codeSprites[belowCode];
       icons[2].transform.localPosition = new Vector3(0, pIconSurfaceY, 0);
       icons[2].transform.localScale = Vector3.one * Mathf.LerpUnclamped(1, 0.8F, Mathf.Abs(icons[2].transform.position.y - centerY) / (iconSize * parentScale));
       icons[2].sprite = codeSprites[aboveCode];

       // The two inner lines sit halfway between the center icon and its neighbours; the outer two
       // sit half an icon beyond the outer icons.
       lines[0].transform.localPosition = (icons[0].transform.localPosition + icons[1].transform.localPosition) * 0.5F;
       lines[0].transform.localScale = Vector3.one * Mathf.LerpUnclamped(1, 0.8F, Mathf.Abs(lines[0].transform.position.y - centerY) / (iconSize * parentScale));
       lines[1].transform.localPosition = (icons[0].transform.localPosition + icons[2].transform.localPosition) * 0.5F;
       lines[1].transform.localScale = Vector3.one * Mathf.LerpUnclamped(1, 0.8F, Mathf.Abs(lines[1].transform.position.y - centerY) / (iconSize * parentScale));
       lines[2].transform.localPosition = icons[1].transform.localPosition - new Vector3(0, iconSize * 0.5F, 0);
       lines[2].transform.localScale = Vector3.one * Mathf.LerpUnclamped(1, 0.8F, Mathf.Abs(lines[2].transform.position.y - centerY) / (iconSize * parentScale));
       lines[3].transform.localPosition = icons[2].transform.localPosition + new Vector3(0, iconSize * 0.5F, 0);
       lines[3].transform.localScale = Vector3.one * Mathf.LerpUnclamped(1, 0.8F, Mathf.Abs(lines[3].transform.position.y - centerY) / (iconSize * parentScale));
   }

   public void Update()
   {
        // Uses unscaled time, so the wheel keeps moving even when Time.timeScale is 0.
        iconsContainer.transform.localPosition = Vector3.SmoothDamp(iconsContainer.transform.localPosition, new Vector3(0, smoothToPosition, 0), ref smoothVelocity, 0.25F, float.MaxValue, Time.unscaledDeltaTime);
       this.UpdateIcons();
   }

   public void OnBeginDrag(PointerEventData eventData)
   {
   }

   public void OnDrag(PointerEventData data)
   {
       // The target moves by the pointer's vertical delta, with no snapping while dragging.
       smoothToPosition += data.delta.y;
   }

   public void OnEndDrag(PointerEventData eventData)
   {
       // On release the target snaps to the nearest whole step, so the wheel always settles on one
       // digit.
       smoothToPosition = Mathf.Round(smoothToPosition / iconSize) * iconSize;
   }
}
