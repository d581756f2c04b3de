/*
 * Acts as an on-screen joystick on a UI Image whose first child is the knob. Pointer down and drag
 * turn the touch into the static InputVector and move the knob; pointer up, Escape or MakeCentre
 * reset both to zero. Update uses TempBool and a delayed Invoke to pace a repeating step from
 * forward input.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NewTouch : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{ 
	
	private Image bgImage;
	public static Image joystickImage;
	public static Vector3 InputVector;
	public static bool ClickingPlayerJoystick;
	public GameObject CameraObj;
	public bool TempBool;
    public static NewTouch Instance;
	
	// Use this for initialization
	void Start ()
	{
        Instance = this;
		TempBool = true;
		ClickingPlayerJoystick = false;
		bgImage = GetComponent<Image>();
		joystickImage = transform.GetChild(0).GetComponent<Image>();
	}
	
	public virtual  void OnDrag(PointerEventData ped)
	{
		ClickingPlayerJoystick = true;
		Vector2 position;
		if(RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImage.rectTransform,ped.position,ped.pressEventCamera,out position))
		{
			position.x = (position.x/bgImage.rectTransform.sizeDelta.x);
			position.y = (position.y/bgImage.rectTransform.sizeDelta.y);
			
			// After dividing by the size, x*2+1 and y*2-1 give -1..1 when local x spans -1..0 and
			// y 0..1 of the size; for example (-0.5, 0.5) maps to (0,0,0), the centre.
			InputVector = new Vector3(position.x*2+1,0,position.y*2-1);
			// Corners such as (1,0,1), length about 1.41, are normalized so the knob stays within
			// the circle.
			InputVector = (InputVector.magnitude > 1.0f) ? InputVector.normalized:InputVector;
			
			joystickImage.rectTransform.anchoredPosition = new Vector3(InputVector.x*(bgImage.rectTransform.sizeDelta.x/2),InputVector.z*(bgImage.rectTransform.sizeDelta.y/2),0);
			
		}
	}
	public virtual void OnPointerDown(PointerEventData ped)
	{

		if(PlayerPrefs.GetInt("FirstTimeClicked") == 0)
		{
            PlayerPrefs.SetInt("FirstTimeClicked",1);

		}
		ClickingPlayerJoystick = true;
		OnDrag(ped);	
	}
	
	public virtual void OnPointerUp(PointerEventData ped)
	{
		InputVector = Vector3.zero;
		joystickImage.rectTransform.anchoredPosition = Vector3.zero;
	}


	void Update()
	{
		// TempBool is cleared when a delay is scheduled and set again by CallRunSound, so one
		// Invoke is pending at a time; z above 0.5 waits 0.35 s, z between 0.1 and 0.5 waits 0.8
		// s, and z of exactly 0.5 or at most 0.1 schedules nothing.
		if(InputVector.z != 0 && TempBool)
		{
			if(InputVector.z > 0.1 && InputVector.z <0.5f)
			{
				Invoke("CallRunSound",0.8f);
				TempBool = false;

			}
			if(InputVector.z > 0.5f)
			{
				Invoke("CallRunSound",0.35f);
				TempBool = false;
			}
		}
		


        //* When Back button pressed it will not move *
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			InputVector = Vector3.zero;
			joystickImage.rectTransform.anchoredPosition = Vector3.zero;

		}



	}

	void CallRunSound()
	{
		TempBool = true;
	}

	public void MakeCentre()
	{
		InputVector = Vector3.zero;
		joystickImage.rectTransform.anchoredPosition = Vector3.zero;
	}

}
