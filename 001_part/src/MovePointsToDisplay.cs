/*
 * Moves a score popup along a quadratic Bezier arc to a target point, growing then shrinking and
 * fading as it goes, and destroys it on arrival. SetScore sets the text and captures the arc's
 * points, and Update then advances it each frame. The single progress value _travelTime, from 0 to
 * 1, drives the position, scale and fade.
 */
using UnityEngine;

public class MovePointsToDisplay : MonoBehaviour {

	public float speed = 0.5f;

	private float _travelTime;
	private Vector3 _startPoint;
	private Vector3 _midPoint;
	public Vector3 _endPoint;
	private float _maxScale;
	private float _alphaFadeAmount;
	private int score;

	public MovePointsToDisplay()
	{
	}

	private void Init()
	{
		GetBezierPoints();
		_maxScale = this.transform.localScale.x;

		if (this.GetComponent<TextMesh>())
		{
			this.GetComponent<TextMesh>().text = score.ToString();
		}
		else if (this.renderer)
		{

		}
	}

	private void Update ()
	{
		Move();
		LookAtCamera();
	}

	private void Move()
	{
		// At the default speed of 0.5, _travelTime reaches 1 after about two seconds.
		_travelTime += Time.deltaTime * speed;
		_alphaFadeAmount += Time.deltaTime/2f;
		this.transform.position = GetPositionOnBezier(_startPoint, _midPoint, _endPoint, _travelTime);
		ScaleByTravelTime();

		if (_travelTime >= 0.5)
		{
			// The alpha loss is subtracted again every frame and grows with time, so the fade
			// speeds up after halfway.
			gameObject.renderer.material.color -= new Color(0,0,0,(_travelTime - 0.5f)/2f);
		}

		if (_travelTime >= 1f)
		{
			Destroy(gameObject);
		}
	}

	private void ScaleByTravelTime()
	{
		// The scale peaks at _maxScale when t is 0.5. For example, t=0.25 gives 0.75 of it.
		float tempScale = 1f - Mathf.Abs(_travelTime - 0.5f);
		tempScale *= _maxScale;
		transform.localScale = new Vector3(tempScale, tempScale, tempScale);
	}

	private void LookAtCamera()
	{
		Quaternion rotation = this.transform.rotation;
		this.transform.rotation = rotation;
	}

	private void GetBezierPoints()
	{
		_startPoint = this.transform.position;
		_midPoint = _startPoint;
		// A control point 3 units above the start makes the arc rise before curving toward the
		// end.
		_midPoint.y = _startPoint.y + 3f;
		_endPoint = new Vector3(_endPoint.x,_endPoint.y, _startPoint.z);
	}

	private Vector3 GetPositionOnBezier(Vector3 startPoint, Vector3 midPoint, Vector3 endPoint, float time)
	{
		Vector3 bezierPosition = new Vector3(
			GetBezierCoordinate(startPoint.x, midPoint.x, endPoint.x, time),
			GetBezierCoordinate(startPoint.y, midPoint.y, endPoint.y, time),
			GetBezierCoordinate(startPoint.z, midPoint.z, endPoint.z, time));

		return bezierPosition;
	}

	private float GetBezierCoordinate(float start, float mid, float end, float time)
	{
		// This is the quadratic Bezier formula. At t=0.5 it gives 0.25 of start, 0.5 of mid and
		// 0.25 of end.
		float coordinate = (1f - time) * (1f - time) * start + 2f * time * (1f - time) * mid	+ time * time * end;
		return coordinate;
	}

	/// <summary>
	/// Init runs only from here, so the popup's start point is wherever it sits when this is
	/// called.
	/// </summary>
	public void SetScore(int iScore, Vector3 t_endpoint)
	{
		score = iScore;
		_endPoint = t_endpoint;

		Init();
	}	
}
