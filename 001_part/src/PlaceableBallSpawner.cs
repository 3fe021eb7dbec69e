using UnityEngine;

public class PlaceableBallSpawner : MonoBehaviour
{
	//----Class Variables
	public GameObject paperBallPrefab;
	
	//-----LogicVariables
	private bool _hasABall;
	
	//-----ObjectReferences
	private GameObject _placeableAnim;
	
	private bool _keepTheBall = true;
	
	
	/*
	 * Start 
	 * Initializes the variables
	 */
	void Start() {
		_placeableAnim = transform.GetChild(0).gameObject;
		_placeableAnim.renderer.enabled = true;
	}
	
	/*
	 * OnUpdate
	 */
	void Update () {
	}

	/*
	 * PUBLIC InstatiatePlaceableBall
	 * Instatiate a paperball that can be put into the hoop.
	 */
	public void InstatiatePlaceableBall() {
		if (!_hasABall) {
			GameObject ball = Instantiate (paperBallPrefab, transform.position, Quaternion.identity) as GameObject;
			ball.tag = "paperball";
			ball.rigidbody.velocity = Vector3.zero;
			ball.transform.parent = null;
			ball.transform.rotation = Quaternion.Euler (transform.rotation.eulerAngles + new Vector3 (0, 0, 0));
			ball.GetComponent<PaperBall> ().IsPlaceable = true;
			ball.GetComponent<Rigidbody> ().useGravity = false;		
			
			_hasABall = true;
			_keepTheBall = true;
		}
	}
	
	/*
	* PUBLIC SetAnimRenderer
	* Set the renderer of the anim ball usable in the hole to visible and notvisible.
	* I.E.
	*  - True, its visible
	*  - False, its hidden.
	* params
	* status = True, or False;
	*/
	public void SetAnimRenderer(bool status) {
		if(_placeableAnim == null) {
			_placeableAnim = transform.GetChild (0).gameObject;
		}
		_placeableAnim.renderer.enabled = status;
		if(!_hasABall && status) {
			_placeableAnim.animation.Play();
		}
	}
	
	public void SetHasBall(bool status) {
		if(_keepTheBall == false) {
			_hasABall = status;
		}
	}
	
	public void KeepTheBall(bool status) {
		_keepTheBall = status;
	}
}
