/*
 * On request, pushes the current value of each configured int variable to its response; Read
 * simply calls ReadInt.
 */
using UnityEngine;
 
public class ReadValue : MonoBehaviour
{
	[System.Serializable]
	public class IntInfo {
		public IntVariableSO intVariable;
		public UnityEventInt response;
	}

	[SerializeField]
	private IntInfo[] intInfos;

    public void ReadInt()
    {
		foreach (var info in intInfos) {
			// Entries without a variable are skipped.
			if (info.intVariable != null)
				info.response.Invoke(info.intVariable.Value);
		}
    }

	public void Read() {
		ReadInt();
	}
}
