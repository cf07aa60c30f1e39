using UnityEngine; 
  
[ExecuteInEditMode] 
public class Rotate : MonoBehaviour 
{ 
    public float currentValue; 
    public float minAngle; 
    public float maxAngle; 
  
    public Rect mainRect; 
    public Rect backgroundRect; 
  
    public Texture rotatingObjectTexture; 
    public Texture2D backgroundTexture; 
  
    public Vector2 rotateOffset; 

    Vector3 centerRotateOfGUI; 
  
    void OnGUI() 
    { 
        // центр вращения GUI, будет центром rect + его смещение 
        centerRotateOfGUI = new Vector2(mainRect.x + mainRect.width / 2+rotateOffset.x, mainRect.y + mainRect.height / 2+rotateOffset.y); 
        // подложка шкалы 
        GUI.DrawTexture(backgroundRect, backgroundTexture); 
        // проверка, необходимо ли обновлять картинку 
        if (currentValue >= 0 && currentValue <= 1) 
        { 
            Matrix4x4 temp = GUI.matrix; 
            // значение поворота 
            float angle = ((maxAngle - minAngle) * currentValue) + minAngle; 
            // задание матрицы вращения GUI вокруг центра вращения со значением угла angle 
            GUIUtility.RotateAroundPivot(angle, centerRotateOfGUI); 
            GUI.DrawTexture(mainRect, rotatingObjectTexture); 
            // возвращение матрицы вращения на место 
            GUI.matrix = temp;    
        } 
    } 
}
