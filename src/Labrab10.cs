using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Labrab10 : MonoBehaviour
{
    // Текст, отрображающийся при достижении лучом цели
    public GameObject targetText;
    // Угол между MainEmitter и X в градусах
    public float angle;
    // Максимальное кол-во отскоков от зеркала (?)
    public int maxReflections;

    // Экземпляр для рисования луча
    private LineRenderer lineRenderer;
    // Массив точек, по которым вычисляется путь луча
    private List<Vector3> rayPath = new List<Vector3>();
    // Достиг ли луч цели
    private bool targetReached;

    void Update()
    {
        SimulateRay();
        // Включение/отключение текста при достижении луча цели
        if (targetReached && !targetText.activeInHierarchy)
            targetText.SetActive(true);
        else if (!targetReached && targetText.activeInHierarchy)
            targetText.SetActive(false);
    }

    void Start()
    {
        // Получение ссылки на LineRenderer
        lineRenderer = GetComponent<LineRenderer>();
    }

    public void Restart()
    {
        // Загрузка заново текущей сцены
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Rebuilt every frame from scratch: the beam is cast from the emitter, and each hit object is
    /// hidden so the next raycast starts beyond it.
    /// </summary>
    void SimulateRay()
    {
        // Очистка массива точек пути луча
        rayPath.Clear();
        // Луч ещё не достиг цели в этом проходе
        targetReached = false;
        // Позиция источника теперь является первой точкой в массиве
        rayPath.Add(transform.position + Vector3.back * 2);
        // Направление луча, вычисленное благодаря его начальному углу
        Vector3 direction = Quaternion.Euler(0, 0, angle) * Vector3.right;
        // Позиция луча, которая тоже изменяется при каждом его отбрасывании
        Vector3 position = transform.position;

        // Коэффициент преломления первой среды (1.0 для воздуха)
        float n1 = 1f;
        // Кол-во отражений
        int reflections = 0;
        // Пустой экземпляр для последующего сохранения
        GameObject currentObj = new GameObject();
        // The placeholder is destroyed at once so the first currentObj.SetActive calls have a
        // harmless target.
        Destroy(currentObj);

        // With no limit (0) facing mirrors would reflect the beam forever, so the path ends after
        // 1000 hits.
        while (maxReflections != 0 || reflections < 1000)
        {
            // Проверка луча на столкновение с объектами
            if (Physics.Raycast(position, direction, out RaycastHit hit))
            {
                // Every hit counts here, including refractions and the target, not just mirror
                // reflections.
                reflections++;

                currentObj.SetActive(true);
                // Позиция луча записывается, как очередная точка в массиве
                rayPath.Add(hit.point + Vector3.back * 2);
                // Обновление позиции луча, как точки столкновения
                position = hit.point;

                // Нормаль поверхности объекта
                Vector3 normal = hit.normal;

                // Если луч столкнулся с экземпляром target
                if (hit.transform.CompareTag("Target"))
                {
                    // Луч достиг цели
                    targetReached = true;
                    // Луч отбросить больше нельзя
                    break;
                }
                // Если луч столкнулся с зеркалом и не достиг максимального количества отбрасываний, либо оно равно 0
                else if (hit.transform.CompareTag("Mirror") && (reflections < maxReflections || maxReflections == 0))
                    // Новое направление луча, как результат его отбрасывания
                    direction = Vector3.Reflect(direction, normal);
                // В противном случае (объект не является зеркалом или лимит отбрасываний достигнут)
                else
                {
                    // Луч отбросить больше нельзя, так как его путь закончен
                    if (reflections >= maxReflections && maxReflections != 0)
                        break;

                    // Коэфициент преломления текущего объекта
                    float n2 = hit.transform.GetComponent<OpticMaterial>().refractiveIndex;
                    // Преломление (произошедшее из-за разницы между n1 и n2) луча
                    direction = RefractRay(direction, normal, n1, n2);
                    // Запись текущей среды в качестве первой среды, если луч вошёл в неё, а не отразился
                    if (Vector3.Dot(direction, normal) < 0)
                        n1 = n2;
                }

                // The hit object is deactivated so the next raycast from its surface does not hit
                // it again; the previous one is re-enabled at the top of the next hit or before
                // exit.
                currentObj = hit.transform.gameObject;
                currentObj.SetActive(false);
                continue;
            }

            // Reactivates the last hidden object so nothing stays hidden after this frame.
            currentObj.SetActive(true);
            // Если луч не сталкивается ни с чем, он просто циклично вычисляет себя на бесконечном расстоянии (100)
            rayPath.Add(position + direction * 100 + Vector3.back * 2);
            break;
        }
        // A path cut off at 1000 hits leaves its last mirror hidden.
        currentObj.SetActive(true);

        // Отображение вычисленного пути луча
        UpdateLineRenderer();
    }

    // Метод для рассчета преломления по закону Снелла
    Vector3 RefractRay(Vector3 direction, Vector3 normal, float n1, float n2)
    {
        direction.Normalize();
        normal.Normalize();

        // n1 - среда, из которой идет луч
        // n2 - среда, в которую вошел луч
        
        // Нормализованное отношение коэффициентов двух сред
        float eta = n1 / n2;

        // Косинус угла между лучом и перпендикуляром
        float cosI = -Vector3.Dot(direction, normal);
        // Вычисление полного внутреннего отражения
        float sinT2 = eta * eta * (1 - cosI * cosI);
        // Above 1 there is no real refracted angle, so the beam reflects totally. For example,
        // with n1 = 1.5, n2 = 1 and a 60° incidence, 2.25*0.75 = 1.69.
        if (sinT2 > 1)
        {
            Debug.Log("Reflect");

            return Vector3.Reflect(direction, normal);
        }
        // Косинус угла между преломленным лучом и перпендикуляром
        float cosT = Mathf.Sqrt(1 - sinT2);
        // Вычисление преломленного луча
        return eta * direction + (eta * cosI - cosT) * normal;
    }

    // Метод для отображения нового пути луча
    void UpdateLineRenderer()
    {
        // Количество точек в массиве rayPath
        lineRenderer.positionCount = rayPath.Count;
        // Установка позиций луча в соответствии с точками массива rayPath
        lineRenderer.SetPositions(rayPath.ToArray());
    }
}
