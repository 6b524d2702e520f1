/*
 * Ranks racers by their distance to this object and plays a start countdown. Each frame Update
 * sorts targets nearest first and writes Hero's 1-based place into rankTxt and into the static
 * heroRank, which GameWinPage reads. Start sizes the "three", "two", "one" and "go" textures from
 * guiControl's static results, then tweens them in one second apart. Each tween's completion
 * slides its texture away, and the "go" completion starts StartCounter, which sets
 * AeroplaneUserControl.startGameNow one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndPoint : MonoBehaviour {
		
		public Transform Hero;
		
		int temps;
		
		public GUIText rankTxt;
		
		public List<Transform> targets=new List<Transform>();
		
		public static int heroRank;
		
		GUITexture one,two, three, go;
		
		void Start(){
				
				rankTxt.fontSize = Screen.width/45;
				run123AnimNowFun();
		}
		
		
		void SortTargetsByDistance(){
				// This is a bubble sort that starts over from index 0 after each swap: i is set
				// to -1, and the loop then adds one.
				for(int i=0;i<targets.Count-1;i++){
			
						// Squared lengths give the same order as true distances, with no square
						// root needed.
						float d1= (targets[i].position-transform.position).sqrMagnitude;
						float d2=(targets[i+1].position-transform.position).sqrMagnitude;
			
						if(d2<d1){
								Transform temp=targets[i];
								targets[i]=targets[i+1];
								targets[i+1]=temp;
								i=-1;
						}
				}
		
				// If Hero is not in targets, IndexOf returns -1 and the rank becomes 0.
				heroRank =targets.IndexOf(Hero.transform)+1;
		
				rankTxt.text =""+heroRank;
		}
		
		
		
		public void run123AnimNowFun(){
				
				one = GameObject.Find("one").guiTexture;
				// guiControl keeps its results in static fields. Each inset must therefore be set
				// right after its own calculation, before the next call overwrites ydashval and
				// zval.
				guiControl.buttoncalculations(one.gameObject.guiTexture.pixelInset.width,one.gameObject.guiTexture.pixelInset.height,1280,480);
				one.pixelInset=new Rect(0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
				
				two = GameObject.Find("two").guiTexture;
				guiControl.buttoncalculations(two.gameObject.guiTexture.pixelInset.width,two.gameObject.guiTexture.pixelInset.height,1280,480);
				two.pixelInset=new Rect(0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
				
				three = GameObject.Find("three").guiTexture;
				guiControl.buttoncalculations(three.gameObject.guiTexture.pixelInset.width,three.gameObject.guiTexture.pixelInset.height,1280,480);
				three.pixelInset=new Rect(0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
				
				go = GameObject.Find("go").guiTexture;
				guiControl.buttoncalculations(go.gameObject.guiTexture.pixelInset.width,go.gameObject.guiTexture.pixelInset.height,1280,480);
				go.pixelInset=new Rect(0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
				
				// Delays of 3, 2, 1 and 0 s for go, one, two and three give the countdown order.
				// The x value is in viewport units, so 0.4 is on screen and the later move to 3 is
				// off it.
				iTween.MoveTo(go.gameObject,iTween.Hash("x",0.4,"time",0.1,"delay",3,"easetype","easeOutCirc","onComplete","ShakeComplete1","onCompleteTarget",gameObject));
				iTween.MoveTo(one.gameObject,iTween.Hash("x",0.4,"time",0.1,"delay",2,"easetype","easeOutCirc","onComplete","ShakeComplete2","onCompleteTarget",gameObject));
				iTween.MoveTo(two.gameObject,iTween.Hash("x",0.4,"time",0.1,"delay",1,"easetype","easeOutCirc","onComplete","ShakeComplete3","onCompleteTarget",gameObject));
				iTween.MoveTo(three.gameObject,iTween.Hash("x",0.4,"time",0.1,"delay",0,"easetype","easeOutCirc","onComplete","ShakeComplete4","onCompleteTarget",gameObject));
				
		}
		
		void ShakeComplete1(){
				
				iTween.MoveTo(go.gameObject,iTween.Hash("x",3,"time",3.3,"delay",0.5,"easetype","easeOutQuint"));
				// go's entry tween ends at about 3.1 s, so the game starts at about 4.1 s.
				StartCoroutine(StartCounter());
		}
		
		void ShakeComplete2(){
				iTween.MoveTo(one.gameObject,iTween.Hash("x",3,"time",3.3,"delay",0.8,"easetype","easeOutQuint"));
				
		}
		
		void ShakeComplete3(){
				iTween.MoveTo(two.gameObject,iTween.Hash("x",3,"time",3.3,"delay",0.8,"easetype","easeOutQuint"));
				
		}
		
		void ShakeComplete4(){
				iTween.MoveTo(three.gameObject,iTween.Hash("x",3,"time",3.3,"delay",0.8,"easetype","easeOutQuint"));
				
		}
		
		IEnumerator StartCounter(){
				yield return new WaitForSeconds(1);
				AeroplaneUserControl.startGameNow=true;
				
		}
		
		void Update(){
				SortTargetsByDistance();
		
		}
}
