using UnityEngine;

/// <summary>
/// Merges every child mesh into this object's MeshFilter and hides the children.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
public class L07_10_CombineMesh : MonoBehaviour
{
	// Для того чтобы объединить меши нам нужно получить от них информацию: их координаты, какие вершины
	// соответствуют какому меши, объединим в 1 меш.
	// У нас будет несколько меш фильтров, данные объедин. мы будем записывать в один мешфильтр в объекте, к которому привязан скрипт.
	void Start()
	{
		CreateMesh();
	}

	public bool ReCreate;
	/// <summary>
	/// Runs in the editor too, so ticking ReCreate in the inspector rebuilds the mesh once and
	/// clears the flag.
	/// </summary>
	[ExecuteInEditMode]
	void Update()
	{
		if(ReCreate)
		{
			CreateMesh();
			ReCreate = false;
		}
	}

	[ExecuteInEditMode]
	public void CreateMesh()
	{
		// GetComponentsInChildren also returns this object's own MeshFilter, so the loop
		// deactivates this object as well.
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>(); // получаем все меш фильтры

		CombineInstance[] combine = new CombineInstance[meshFilters.Length];
		//получаем инормацию от всех меш фильтров всех дочерних объекты от куда мы взяли скринт

		for(int i=0; i<meshFilters.Length; i++)
		{
			combine[i].mesh = meshFilters[i].sharedMesh;// записали информацию (из meshFilters[i]) меша
			// Vertices are baked in world space. They only line up if this object itself has an
			// identity transform.
			combine[i].transform = meshFilters[i].transform.localToWorldMatrix; //сохраняем расположения меш фильтра (учитываем какие трансформации мы покрутили)
			meshFilters[i].gameObject.active = false; // отключаем дочерний
		}

		transform.GetComponent<MeshFilter>().mesh = new Mesh(); // генерим новый меш
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);// в этот меш записываем обьединенную информацию
		// Needed because the loop above switched this object off along with its children.
		transform.gameObject.active = true; // активируем родителя
	}
}
