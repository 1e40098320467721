using UnityEngine;

/// <summary>
/// Sets the "isKinematic" property of the rigidbody immediately in Awake(), based on isMine.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(PhotonView))]
public class OnAwakePhysicsSettings : Photon.MonoBehaviour {
	
	/// <summary>
	/// Other players' copies become kinematic, so only their owner simulates them.
	/// </summary>
	private void Awake() {
		if (!this.photonView.isMine) {
			Rigidbody rb = this.GetComponent<Rigidbody>();
			if (rb != null) {
				rb.isKinematic = true;
			}
		}
	}
}
