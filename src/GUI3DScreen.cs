using UnityEngine;

/// <summary>
/// A screen in the scene, named by its GameObject's name (the state name in
/// GUI3D/Transitions.txt). OnAwake runs once when it first wakes; opening it calls OnGui3DInit the
/// first time and OnGui3DRefresh after that, which by default initializes again.
/// </summary>
public class GUI3DScreen : MonoBehaviour
{
	protected GUI3DScreenParameters parameters;

	private bool opened;

	private void Awake()
	{
		OnAwake();
	}

	public void Open(GUI3DScreenParameters parameters)
	{
		this.parameters = parameters;
		gameObject.SetActive(true);
		if (opened)
		{
			OnGui3DRefresh();
		}
		else
		{
			opened = true;
			OnGui3DInit();
		}
	}

	protected virtual void OnAwake()
	{
	}

	protected virtual void OnGui3DInit()
	{
	}

	protected virtual void OnGui3DRefresh()
	{
		OnGui3DInit();
	}
}
