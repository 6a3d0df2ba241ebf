/*
 * Counts time in fixed steps while running and shows it on four digit displays, each a
 * ModernTimerNumber made of GameObject pieces. Play, Pause and Reset control the count, and the P,
 * S and R keys call them too. Each fixed step formats the time as two whole digits and two
 * hundredths digits and passes each digit to its display. The count returns to zero after passing
 * 60, so two whole digits are enough.
 */
using System;
using System.Globalization;
using UnityEngine;

[Serializable]
public class ModernTimer : MonoBehaviour
{
	[SerializeField]
	public ModernTimerNumber MinuteOne;

	[SerializeField]
	public ModernTimerNumber MinuteTwo;

	[SerializeField]
	public ModernTimerNumber SecondOne;

	[SerializeField]
	public ModernTimerNumber SecondTwo;

	private float currentTime;

	private bool isCounting;

	public float CurrentTime
	{
		get
		{
			return this.currentTime;
		}
		set
		{
			this.currentTime = value;
		}
	}

	private void Start()
	{
		this.ShowCurrentTime();
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.P))
		{
			this.Pause();
		}
		if (Input.GetKeyDown(KeyCode.S))
		{
			this.Play();
		}
		if (Input.GetKeyDown(KeyCode.R))
		{
			this.Reset();
		}
	}

	private void FixedUpdate()
	{
		if (this.isCounting)
		{
			// The value just over 60 is shown once before the count drops to zero, so it still
			// fits the "00.00" format.
			this.currentTime += Time.fixedDeltaTime;
			this.ShowCurrentTime();
			if ((double)this.currentTime > 60.0)
			{
				this.currentTime = 0f;
			}
		}
	}

	private void ShowCurrentTime()
	{
		// Example: 7.456 formats to "07.46" and splits into "07" and "46", so the four displays
		// receive 0, 7, 4 and 6. The invariant culture keeps '.' as the separator whatever the
		// system locale is, which the split depends on.
		string[] array = this.currentTime.ToString("00.00", CultureInfo.InvariantCulture).Split(new char[]
		{
			'.'
		});
		this.MinuteOne.Show(int.Parse(array[0][0].ToString()));
		this.MinuteTwo.Show(int.Parse(array[0][1].ToString()));
		this.SecondOne.Show(int.Parse(array[1][0].ToString()));
		this.SecondTwo.Show(int.Parse(array[1][1].ToString()));
	}

	public void Play()
	{
		this.isCounting = true;
	}

	public void Pause()
	{
		this.isCounting = false;
	}

	public void Reset()
	{
		this.isCounting = false;
		this.currentTime = 0f;
		this.ShowCurrentTime();
	}
}

/// <summary>
/// Holds one displayed digit made of GameObject pieces. Each digit array lists the piece indexes
/// used for that digit. CURRENT_DIGIT remembers the shown digit so that repeating the same digit
/// skips the redraw; -1 means nothing is cached.
/// </summary>
[Serializable]
public class ModernTimerNumber
{
	[SerializeField]
	public GameObject[] pieces;

	private int CURRENT_DIGIT = -1;

	private int[] ZERO = new int[]
	{
		0,
		1,
		2,
		3,
		4,
		6,
		7,
		8,
		9,
		10
	};

	private int[] ONE = new int[]
	{
		2,
		4,
		7,
		10
	};

	private int[] TWO = new int[]
	{
		0,
		1,
		2,
		4,
		5,
		6,
		8,
		9,
		10
	};

	private int[] THREE = new int[]
	{
		0,
		1,
		2,
		4,
		5,
		7,
		8,
		9,
		10
	};

	private int[] FOUR = new int[]
	{
		0,
		3,
		5,
		2,
		4,
		7,
		10
	};

	private int[] FIVE = new int[]
	{
		0,
		1,
		2,
		3,
		5,
		7,
		10,
		9,
		8
	};

	private int[] SIX = new int[]
	{
		0,
		1,
		2,
		3,
		6,
		5,
		7,
		10,
		8,
		9
	};

	private int[] SEVEN = new int[]
	{
		0,
		1,
		2,
		4,
		7,
		10
	};

	private int[] EIGHT = new int[]
	{
		0,
		1,
		2,
		3,
		4,
		5,
		6,
		7,
		8,
		9,
		10
	};

	private int[] NINE = new int[]
	{
		0,
		1,
		2,
		3,
		4,
		5,
		7,
		8,
		9,
		10
	};

	/// <summary>
	/// Turns every piece off and clears the cache, so the next Show of any digit redraws it.
	/// </summary>
	public void Extinguish()
	{
		this.CURRENT_DIGIT = -1;
		GameObject[] array = this.pieces;
		for (int i = 0; i < array.Length; i++)
		{
			GameObject gameObject = array[i];
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Visits every piece and sets it on or off, so no piece keeps a state left over from the
	/// previous digit.
	/// </summary>
	private void SetCombination(int[] indexes)
	{
		for (int i = 0; i < this.pieces.Length; i++)
		{
			this.pieces[i].SetActive(Extensions.Contains(indexes, i));
		}
	}

	public void Zero()
	{
		if (this.CURRENT_DIGIT == 0)
		{
			return;
		}
		this.CURRENT_DIGIT = 0;
		this.SetCombination(this.ZERO);
	}

	public void One()
	{
		if (this.CURRENT_DIGIT == 1)
		{
			return;
		}
		this.CURRENT_DIGIT = 1;
		this.SetCombination(this.ONE);
	}

	public void Eight()
	{
		if (this.CURRENT_DIGIT == 8)
		{
			return;
		}
		this.CURRENT_DIGIT = 8;
		this.SetCombination(this.EIGHT);
	}

	public void Two()
	{
		if (this.CURRENT_DIGIT == 2)
		{
			return;
		}
		this.CURRENT_DIGIT = 2;
		this.SetCombination(this.TWO);
	}

	public void Three()
	{
		if (this.CURRENT_DIGIT == 3)
		{
			return;
		}
		this.CURRENT_DIGIT = 3;
		this.SetCombination(this.THREE);
	}

	public void Four()
	{
		if (this.CURRENT_DIGIT == 4)
		{
			return;
		}
		this.CURRENT_DIGIT = 4;
		this.SetCombination(this.FOUR);
	}

	public void Five()
	{
		if (this.CURRENT_DIGIT == 5)
		{
			return;
		}
		this.CURRENT_DIGIT = 5;
		this.SetCombination(this.FIVE);
	}

	public void Six()
	{
		if (this.CURRENT_DIGIT == 6)
		{
			return;
		}
		this.CURRENT_DIGIT = 6;
		this.SetCombination(this.SIX);
	}

	public void Seven()
	{
		if (this.CURRENT_DIGIT == 7)
		{
			return;
		}
		this.CURRENT_DIGIT = 7;
		this.SetCombination(this.SEVEN);
	}

	public void Nine()
	{
		if (this.CURRENT_DIGIT == 9)
		{
			return;
		}
		this.CURRENT_DIGIT = 9;
		this.SetCombination(this.NINE);
	}

	/// <summary>
	/// Numbers outside 0 to 9 leave the display unchanged.
	/// </summary>
	public void Show(int number)
	{
		switch (number)
		{
		case 0:
			this.Zero();
			return;
		case 1:
			this.One();
			return;
		case 2:
			this.Two();
			return;
		case 3:
			this.Three();
			return;
		case 4:
			this.Four();
			return;
		case 5:
			this.Five();
			return;
		case 6:
			this.Six();
			return;
		case 7:
			this.Seven();
			return;
		case 8:
			this.Eight();
			return;
		case 9:
			this.Nine();
			return;
		default:
			return;
		}
	}
}
