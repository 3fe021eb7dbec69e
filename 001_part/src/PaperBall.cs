using UnityEngine;

/*
 * PaperBall
 * A thrown paper ball. It registers with the PaperballManager and is pushed by the wind of the
 * active fan while it flies. Once it has landed and lies there without having hit a bin, it reports
 * a miss; a placeable ball reports nothing. If a moving bin catches it after the miss, the miss is
 * taken back.
 */
public class PaperBall : MonoBehaviour
{
	public bool bTriggeredZone;
	public bool IsPlaceable;
	public float fTimeToSettle = 0.5f;
	
	private Vector3 additionalForce;
	private bool bLanded;
	private bool bReportedMiss;
	private ReportToSessionManager rtsmReport;
	
	void Start() {
		rtsmReport = gameObject.AddComponent<ReportToSessionManager>();
		PaperballManager paperballManager = FindObjectOfType(typeof(PaperballManager)) as PaperballManager;
		if (paperballManager != null) paperballManager.AddBallToList(this);
	}
	
	void FixedUpdate() {
		if (!bLanded) rigidbody.AddForce(additionalForce);
	}
	
	void OnCollisionEnter(Collision collision) {
		if (bLanded) return;
		bLanded = true;
		Invoke("ReportMissIfNoBin", fTimeToSettle);
	}
	
	void ReportMissIfNoBin() {
		if (!bTriggeredZone && !IsPlaceable) {
			bReportedMiss = true;
			rtsmReport.Report(GameEvent.Miss, 0);
		}
	}
	
	public void ReactToGameEvent(GameEvent gameEvent) {
		if (gameEvent == GameEvent.Hit && bReportedMiss) {
			SessionPlayerData playerData = FindObjectOfType(typeof(SessionPlayerData)) as SessionPlayerData;
			if (playerData != null) playerData.CorrectHitValueWhenMissedBallSuprisinglyHitsBin();
		}
	}
	
	public void SetAdditionalForce(Vector3 force) {
		additionalForce = force;
	}
	
	public void DestroyMe() {
		Destroy(gameObject);
	}
}
