using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WarriorAnimationDemoFREE : MonoBehaviour
{
    // Character Controller
    CharacterController _characterController;
    // Варибалы для движения
    Vector3 inputVec;
    Vector3 targetDirection;
    Vector3 pos;
    // Скорость поворота персонажа
    float rotationSpeed = 30.0f;
    // Чувствительность
    public float sensivity = 5f;

    // Аниматор
    Animator animator;

    // Событие включения скрипта
    void OnEnable()
    {
        // Получаем компоненты
        _characterController = GetComponent<CharacterController>();
        animator = GetComponent<Animator>();
    }

    // Вызывается один раз за кадр
    void Update()
    {
        // Получаем данные с клавиатуры/мыши/стика
        float h = CnControls.CnInputManager.GetAxisRaw("Horizontal");
        // This negated value only feeds inputVec, which is used to check for input, not for the
        // move direction.
        float v = -CnControls.CnInputManager.GetAxisRaw("Vertical");
        //Apply inputs to Vector3
        inputVec = new Vector3(v, 0, h);
        // Если есть ввод, запускаем анимацию бега, иначе анимацию покоя
        if (v != 0 || h != 0)
        {
            animator.SetFloat("Speed_f", 0.5f);
            animator.SetFloat("Speed_f", 1.0f);
        }
        else
        {
            animator.SetFloat("Speed_f", 0.5f);
            animator.SetFloat("Speed_f", 0.0f);
        }

        UpdateMovement();
    }

    public IEnumerator COStunPause(float pauseTime)
    {
        yield return new WaitForSeconds(pauseTime);
    }

    // Метод расчета перемещения
    void GetCameraRelativeMovement()
    {
        // Получаем трансформ камеры
        Transform cameraTransform = Camera.main.transform;

        // Формиуем векторы, относительно камеры
        Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
        // Flattening and renormalising keeps camera pitch from tilting or slowing movement.
        forward.y = 0;
        forward = forward.normalized;
        // This is forward turned 90 degrees around Y. For example, forward (0,0,1) gives right
        // (1,0,0).
        Vector3 right = new Vector3(forward.z, 0, -forward.x);

        // Остальное для получения направления движения
        float v = CnControls.CnInputManager.GetAxisRaw("Vertical");
        float h = CnControls.CnInputManager.GetAxisRaw("Horizontal");
        targetDirection = h * right + v * forward;
    }

    // Метод расчета поворота в сторону движения
    void RotateTowardMovementDirection()
    {
        // Turning happens only while there is input, so the character keeps its facing when input
        // stops.
        if (inputVec != Vector3.zero)
        {
            // At 60 fps the blend factor is about 0.5 per frame, so turns finish within a few
            // frames.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetDirection), Time.deltaTime * rotationSpeed);
        }
    }

    // Метод обновления движения
    void UpdateMovement()
    {
        GetCameraRelativeMovement();
        _characterController.Move((pos + targetDirection) * Time.deltaTime * sensivity);
        RotateTowardMovementDirection();
    }
}
