using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スクロールリストの基底 (ScrollView の Content に付ける)
/// ・ノードはテンプレートを複製して自身の子に上から並べる
/// ・派生クラスは SetNodeCreateLength で作成数を決め、SetNodeUnique で各ノードの中身を設定する
/// ・LimitInfinite は NodeLength 個のノードをスクロール位置に合わせて使い回す
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class ScrollController : MonoBehaviour
{
	/// <summary>
	/// ノードのテンプレート (非表示で置いておく)
	/// </summary>
	[SerializeField]
	private GameObject nodeObject;

	/// <summary>
	/// LimitInfinite で使い回すノードの数 (表示できる数 + 1 程度)
	/// </summary>
	[SerializeField]
	private int nodeLength = 10;

	// ---------------------------------------

	/// <summary> 作成したノード </summary>
	private List<RectTransform> nodeList = new List<RectTransform>();

	/// <summary> LimitInfinite で先頭のノードが表示しているデータ番号 </summary>
	private int nodeTopIndex;

	/// <summary> 自身の RectTransform </summary>
	private RectTransform selfRect;

	// ---------------------------------------

	/// <summary> リストの作り方 </summary>
	public eListType ListType { get; set; }

	/// <summary> 作成するノードの数 </summary>
	public int CreateLength { get; set; }

	/// <summary> LimitInfinite で表示するデータの数 </summary>
	public int LimitInfiniteNodeLength { get; set; }

	/// <summary> 選択中の番号 </summary>
	public int NowSelectID { get; set; } = -1;

	/// <summary> LimitInfinite で使い回すノードの数 </summary>
	public int NodeLength { get { return nodeLength; } }

	/// <summary> 作成したノード </summary>
	public List<RectTransform> NodeList { get { return nodeList; } }

	/// <summary> ノード一つ分の高さ </summary>
	public float NodeScale { get { return nodeObject.GetComponent<RectTransform>().sizeDelta.y; } }

	/// <summary>
	/// スクロール位置 (一番上が 0、下へスクロールするほど負)
	/// </summary>
	public float AnchoredPosition
	{
		get { return -SelfRect.anchoredPosition.y; }
		set { SelfRect.anchoredPosition = new Vector2(SelfRect.anchoredPosition.x, -value); }
	}

	/// <summary> 自身の RectTransform </summary>
	private RectTransform SelfRect
	{
		get
		{
			if( selfRect == null ) {
				selfRect = GetComponent<RectTransform>();
			}
			return selfRect;
		}
	}

	// ---------------------------------------

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
	}

	void Update()
	{
		if( ListType != eListType.LimitInfinite ) { return; }

		// スクロール位置に合わせてノードを使い回す
		int top = GetInfiniteTopIndex();
		if( top != nodeTopIndex ) {
			nodeTopIndex = top;
			SetNodeAll();
		}
	}

	// ---------------------------------------

	/// <summary>
	/// 作成するノードの数を設定 (CreateLength / LimitInfiniteNodeLength / ListType)
	/// </summary>
	/// <param name="_id"> CreateList に渡された番号 </param>
	protected virtual void SetNodeCreateLength(int _id)
	{
	}

	/// <summary>
	/// ノードの中身を設定
	/// </summary>
	/// <param name="_index"> データ番号 </param>
	/// <param name="_obj"> ノード </param>
	protected virtual void SetNodeUnique(int _index, GameObject _obj)
	{
	}

	// ---------------------------------------

	/// <summary>
	/// リストを作成
	/// </summary>
	public void CreateList()
	{
		CreateList(-1);
	}

	/// <summary>
	/// リストを作成
	/// </summary>
	/// <param name="_id"> 派生クラスに渡す番号 </param>
	public void CreateList(int _id)
	{
		RemoveList();

		ListType = eListType.Normal;
		CreateLength = 0;
		LimitInfiniteNodeLength = 0;
		SetNodeCreateLength(_id);

		int length = CreateLength;
		int dataLength = CreateLength;
		if( ListType == eListType.LimitInfinite ) {
			length = Mathf.Min(CreateLength, LimitInfiniteNodeLength);
			dataLength = LimitInfiniteNodeLength;
		}

		for( int i = 0; i < length; i++ ) {
			GameObject obj = Instantiate(nodeObject, transform);
			obj.name = nodeObject.name + i;
			obj.SetActive(true);
			nodeList.Add(obj.GetComponent<RectTransform>());
		}

		// スクロール範囲と位置
		SelfRect.sizeDelta = new Vector2(SelfRect.sizeDelta.x, NodeScale * dataLength);
		AnchoredPosition = 0f;

		nodeTopIndex = 0;
		SetNodeAll();
	}

	/// <summary>
	/// リストを削除
	/// </summary>
	public void RemoveList()
	{
		foreach( RectTransform node in nodeList ) {
			Destroy(node.gameObject);
		}
		nodeList.Clear();
	}

	/// <summary>
	/// ノードのボタンに選択番号 _id とハードキーの並び _index を入れ、子の Text "Name" に _name を出す
	/// </summary>
	protected void SetNodeButton(GameObject _obj, int _index, int _id, string _name)
	{
		ButtonAnimation btAnim = _obj.GetComponent<ButtonAnimation>();
		btAnim.SelectNumber = _id;
		btAnim.HardKeyGroupIndex = _index;
		_obj.transform.Find("Name").GetComponent<Text>().text = _name;
	}

	/// <summary>
	/// 初めに選択するノード (無ければ null)
	/// </summary>
	public GameObject GetStartNodeObject()
	{
		if( nodeList.Count == 0 ) { return null; }
		return nodeList[0].gameObject;
	}

	// ---------------------------------------

	/// <summary>
	/// LimitInfinite でスクロール位置から先頭のデータ番号を求める
	/// </summary>
	private int GetInfiniteTopIndex()
	{
		int max = Mathf.Max(0, LimitInfiniteNodeLength - nodeList.Count);
		int top = (int)(-AnchoredPosition / NodeScale);
		return Mathf.Clamp(top, 0, max);
	}

	/// <summary>
	/// 全ノードの位置と中身を設定
	/// </summary>
	private void SetNodeAll()
	{
		Vector2 pos = nodeObject.GetComponent<RectTransform>().anchoredPosition;
		for( int i = 0; i < nodeList.Count; i++ ) {
			int index = nodeTopIndex + i;
			nodeList[i].anchoredPosition = new Vector2(pos.x, pos.y - NodeScale * index);
			SetNodeUnique(index, nodeList[i].gameObject);
		}
	}
}
