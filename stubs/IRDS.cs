// Stand-in for the racing AI system: places the cars, starts the race a short countdown after, and
// keeps each car's inputs where the host can show them. No driving or physics.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IRDSPlaceCars : MonoBehaviour {
	public IRDSCarControllerAI current;
	public List<IRDSCarControllerAI> cars = new List<IRDSCarControllerAI>();
	// The player's car, which becomes the current car.
	public IRDSCarControllerAI AddNewCar(GameObject car, bool b){
		current = AddNewAICar(car, Color.black, string.Empty);
		return current;
	}
	public IRDSCarControllerAI AddNewAICar(GameObject car, Color color, string name){
		IRDSCarControllerAI ai = (Instantiate(car, transform.position, Quaternion.identity) as GameObject).GetComponent<IRDSCarControllerAI>();
		cars.Add(ai);
		ai.racePosition = cars.Count;
		return ai;
	}
}

public class IRDSCarControllerAI : MonoBehaviour {
	public int racePosition;
	public bool finished;
	public System.Action onRaceStart;
	public System.Action onRaceEnd;
	IEnumerator Start(){
		yield return new WaitForSeconds(3f);
		if(onRaceStart != null) onRaceStart();
	}
	// Called by the host when the car crosses the line.
	public void EndRace(){
		finished = true;
		if(onRaceEnd != null) onRaceEnd();
	}
}

public class IRDSStatistics : MonoBehaviour {
	public bool GetCurrentCarEndRace(){ return GetComponent<IRDSPlaceCars>().current.finished; }
}

public class IRDSCarControllInput : MonoBehaviour {
	public bool startEngine;
	public bool activateNitro;
	// Lifted by the host.
	public bool onGround = true;
	public float throttle;
	public float brake;
	public float steer;
	public bool GetOnGround(){ return onGround; }
	public void setThrottleInput(float v){ throttle = v; }
	public void setBrakeInput(float v){ brake = v; }
	public void setSteerInput(float v){ steer = v; }
}

public class IRDSWPManager : MonoBehaviour {
}

public class IRDSManager : MonoBehaviour {
}

public class IRDSSkidmarks : MonoBehaviour {
}

public class IRDSLevelLoadVariables : MonoBehaviour {
}
