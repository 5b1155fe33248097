/*
 * Fills a three-row ranking excerpt around the player: the player's entry in the center, the entry
 * just before it above, and the entry just after it below. Neighbors are chosen by their position
 * in the received list, and a row with no neighbor is cleared.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class RankingListView : BaseView<RankingListView> {
	[SerializeField]
	private RankingView _rankingTop;
	[SerializeField]
	private RankingView _rankingCenter;
	[SerializeField]
	private RankingView _rankingBottom;
	
	public RankingListView() {
	}

	private void Start() {
	}
	
	private void Update() {

	}

	public void SetRankingListView(GetRankingDto getRankingDto) {
		List<OrderDto> orderDtoList = new List<OrderDto>();
		int i = 0;
		foreach (OrderDto orderDto in getRankingDto.orders) {
			// row stores the list position on each received DTO, so neighbors are found by the
			// order received rather than by the rank value.
			orderDto.row = i;
			orderDtoList.Add(orderDto);
			i++;
		}
		
		// is_self == 1 marks the player's entry; if several match, the first is used.
		var myOrderDto = orderDtoList.Where(orderDto => orderDto.is_self == 1).FirstOrDefault();

		// 自身のデータが存在しない場合はこれ以降は処理ができないのでこの時点で終了
		if (null == myOrderDto) {
			return;
		}

		// ランキング中央部分に自身のデータを表示
		_rankingCenter.SetRankingView(myOrderDto.name, myOrderDto.rank, myOrderDto.score, myOrderDto.icon);

	
		
		// ランキング下部分に表示する値を取得
		var bottomOrderDto = orderDtoList.Where(orderDto => orderDto.row > myOrderDto.row).FirstOrDefault();
		
		// ランキング上部分に表示する値を取得
		var topOrderDto = orderDtoList.Where(orderDto => orderDto.row < myOrderDto.row).LastOrDefault();
		
		// ランキング上部分に表示する値を設定
		if(topOrderDto != null) {
			_rankingTop.SetRankingView(topOrderDto.name, topOrderDto.rank, topOrderDto.score, topOrderDto.icon);
		} else {
			_rankingTop.RankingClear();
		}
		
		// ランキング下部分に表示する値を設定
		if(bottomOrderDto != null) {
			_rankingBottom.SetRankingView(bottomOrderDto.name, bottomOrderDto.rank, bottomOrderDto.score, bottomOrderDto.icon);
		} else {
			_rankingBottom.RankingClear();
		}
	}
}
