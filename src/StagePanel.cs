/*
 * Stage selection screen. LoadData fills pages of StageCells from the stage table for the selected
 * genre and clones the template page whenever one fills up. Show refreshes stars, totals and
 * locks. Clicking an unlocked cell loads its stage and opens the game panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class StagePanel : Panel {
	public StagePage page;
	public RectTransform contentTFM;

	
	public Text textStar;
	public Text star;

	private int hasStar;
	private int totalStar;
	void Start() {
        SDK.CloseBannerAd();

        // Includes inactive cells, so hidden pages get the click handler too.
        StageCell[] cs = GetComponentsInChildren<StageCell>(true);
		for (int i = 0, imax = cs.Length; i < imax; i++) {
			cs[i].onclick = StageCell_Click;
		}
	}

	// 返回上一界面
	public void ButtonBack_Click() {
        UI.HideAllPanel();
        UI.calssifyPanel.Show();
        AudioManager.PlaySound("click");
    }

	public void ShowStar() {
		StageCell[] cs = GetComponentsInChildren<StageCell>(true);
		hasStar = 0;
		totalStar = 0;
		for (int i = 0; i < cs.Length; i++) {
			// Sums stars over every cell, including hidden ones whose StageId is 0, and adds 3 per
			// cell to totalStar.
			hasStar += Game.userData.StageStar(cs[i].StageId);
			totalStar += 3;
		}
		star.text = hasStar.ToString();
	}

	public void StageCell_Click(StageCell sender) {
		// A locked cell only shows a message and loads nothing.
		if (sender.IsLocked) {
            UI.messagePanel.Show("通过上一关后解锁");
            return;
        }
        Game.LoadStage(sender.StageId);
        UI.HideAllPanel();
        UI.gamePanel.HideContent();
		UI.gamePanel.Show();

        AudioManager.PlaySound("click");

    }

	public override void Show() {
		base.Show();
        SDK.CloseBannerAd();
        ShowStar();
		textStar.text = Game.userData.TotalStar.ToString();
		
		UserData userData = Game.userData;
		StageCell[] cs = GetComponentsInChildren<StageCell>(true);
		for (int i = 0, imax = cs.Length; i < imax; i++) {
			cs[i].Star = Game.userData.StageStar(cs[i].StageId);
			cs[i].IsLocked = userData.IsStageLocked(cs[i].StageId);
		}
	}

	public void LoadData() {
		StageRow[] rows = TableManager.StageTable.GetRows();
		if (rows.Length == 0) {
			return;
		}
		UserData userData = Game.userData;
		StageCell[] cells = page.cells;
		int k = 0;
		// Pages cloned for an earlier genre are removed.
		for (int i = contentTFM.childCount - 1; i > 0; i--) {
			GameObject old = contentTFM.GetChild(i).gameObject;
			old.transform.SetParent(null);
			Destroy(old);
		}

		for (int i = 0, imax = rows.Length; i < imax; i++) {
			if (rows[i].Genre == UI.calssifyPanel.type) {
				// When a page is full, the template is cloned and k restarts, so labels restart
				// per page: with 8 cells per page, 19 stages are labelled 1–8, 1–8, 1–3.
				if (k == cells.Length) {
					StagePage sp = MonoBehaviour.Instantiate(page, contentTFM);
					sp.transform.localScale = Vector3.one;
					cells = sp.cells;
					k = 0;
				}
				StageRow row = rows[i];
				StageCell cell = cells[k];
				cell.StageId = row.Id;
				cell.StageText = 1 + k;
				cell.Star = userData.StageStar(row.Id);
				cell.IsLocked = userData.IsStageLocked(row.Id);
				k++;
			}
		}
		// Unused cells on the last page are hidden and their StageId cleared.
		for (int i = k, imax = cells.Length; i < imax; i++) {
			cells[i].gameObject.SetActive(false);
			cells[i].StageId = 0;
		}

		ScrollView scroll = GetComponentInChildren<ScrollView>(true);
		// Scrolling is enabled only when there is more than one page.
		if (contentTFM.childCount > 1) {
			scroll.enabled = true;
			scroll.Init();
		} else {
			scroll.enabled = false;
		}
	}
}
