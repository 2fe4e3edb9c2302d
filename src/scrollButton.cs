using UnityEngine;

/// <summary>
/// Steps a snapped scroll grid one cell forward or backward by clicking the neighbouring child.
/// </summary>
public class scrollButton : MonoBehaviour {
	
	//this class is for the character (left) and items (right) buttons scroll, located above that labels prize or equipe
	//others scripts is tached to this. the onClick method is called from inspector
	//this script reference the parent (usefull to search in a wider context)
	//if the script is in the parent the members must be name the same as the components. The script must to remain above the component
	public UIsnapChild center;

	public Status state;

	//located in congureScrollView(). This number is the visibles buttons en the character_panel. This is used when we click the scroll buttons
	//and he is going to jump to other page
	public int vis_btn = 0;
	//method that chose the category and play the scroll sprite forward or backward
	//this method is called in a scrollButton class (this script)
	public void OnClick(){
		//the object instantiated by this method
		Transform new_char_pos = null;
		//the transform parent
		Transform tr =center.transform;
		Debug.Log("test");
		//the current centered item to calculate the state posisiton
		GameObject go= center.centeredObject;
		//two options: the number of visible items hast been calculated before (vis_btn!=0) just skip
		//get the visiblebtn when button is pressed. otherwise need to calculate
		if(vis_btn==0){
			//calculate the visible button
			float panelWidth=center.transform.parent.GetComponent<UIPanel>().baseClipRegion.z;
			float cellWidth=center.transform.GetComponent<UIGrid>().cellWidth;
			// Visible cells equal panel clip width over cell width, floored; 700 over 223 gives 3.
			// Computed once and cached.
			vis_btn=(int)(panelWidth/cellWidth);
		}
		//calculate the index to see if the item is a border item
		int num_child = tr.childCount;
		// If the centered object is not found, the index stays 0 and is treated as the first
		// child.
		int current_index=0;
		for (int i=0; i<num_child; i++) {
			if(tr.GetChild(i)==go.transform){
				current_index=i;
				break;
			}
		}
		//state determines the new position
		//forward
		if(state==Status.next){
			// Forward stops when the last full page is already showing, so the grid never centers
			// past the end; with 10 children and 4 visible it stops at index 6 or beyond.
			new_char_pos=current_index>=num_child-vis_btn?null:tr.GetChild(current_index+1);
		//backward
		}else{
			new_char_pos=current_index==0?null:tr.GetChild(current_index-1);
		}
		//no action when state is empty
		if(new_char_pos!=null){
			//as we have the gameobject we call OnClick method in the seleted item
			new_char_pos.gameObject.GetComponent<UIscrollOnButtonClick>().ButtonClick ();
		}
	}
	//the direction of de scroll
	public enum Status{
		previous,//backward
		next//forward
	}
}
