/*
 * Holds one page's fixed cell array; StagePanel clones the page when more cells are needed.
 */
using UnityEngine;
using UnityEngine.UI;

public class StagePage : MonoBehaviour {
	public StageCell[] cells;
}
