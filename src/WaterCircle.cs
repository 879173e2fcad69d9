using UnityEngine;

public class WaterCircle : MonoBehaviour {

private Transform player;
private Transform tr;
private ParticleSystem ps;
private Vector3 pos;
	
	void Start () {
    	player = GameObject.FindGameObjectWithTag("Player").transform;//Игрок найден по тегу
    	tr=transform;//Ссылка на трансформ этого объекта
    	ps=GetComponent<ParticleSystem>();//Ссылка на систему частиц этого объекта
	}
	
void FixedUpdate () {
	tr.position = new Vector3(player.position.x,35f,player.position.z);//Следовать за игроком
    if(player.position.y <= 39){//если круги воды видны
       if(!ps.isPlaying) ps.Play();//запусить систему частиц
    }else{//если нет
      if(ps.isPlaying)ps.Stop();//Остановить
    }
  }
   
}
