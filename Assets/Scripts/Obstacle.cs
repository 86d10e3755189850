/*
 * When anything enters its trigger, the obstacle moves far below the level and sends
 * OnObstacleCollided with itself to the entering object. After _SpawnTime seconds it returns to
 * the position it had at Start.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
	public  enum ObstacleType
	{
		eDistruct,
		eNonDistruct
	};

	public	ObstacleType	_Type			= ObstacleType.eNonDistruct;
	public	float			_SpawnTime		= 3.0f;
	
	bool	mReSpawn		= false;
	Vector3 mStartPosition;
	float	mAccumTime		= 0;
	
	void Start()
	{
		mStartPosition = transform.position;
	}
	
	void OnTriggerEnter(Collider inCollision)
	{
		mReSpawn			= true;
		transform.position	= Vector3.up * -10000.0f;
		
		inCollision.gameObject.SendMessage("OnObstacleCollided", gameObject);
	}
	
	void Update()
	{
		if(mReSpawn == false)
			return;
		
		// Time accumulates only while the obstacle is hidden. With _SpawnTime 3 it reappears on
		// the first frame after 3 seconds have passed.
		mAccumTime	+= Time.deltaTime;
		if (mAccumTime > _SpawnTime)
		{
			mReSpawn	= false;
			mAccumTime	= 0;
			transform.position = mStartPosition;
		}
	}
}
