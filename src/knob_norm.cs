using UnityEngine;
using System.Collections.Generic;

///<summary>
/// Класс регулятора УГЛОВ с функцией автонастройки
///</summary>
public class knob_norm : MonoBehaviour
{
		//Ротируемый спрайт по умолчанию
		public Transform foreground;


		///<summary>
		///Точка автонастройки по умолчанию
		///</summary>
		[Range (0.0f, 1.0f)]
		public float
				default_value;
	
		//Угол регулятора в полярной системе координат
		private Vector3 pos; 
	
	/// <summary>
	/// This is the sprite's current rotation in degrees. value maps min_angle..max_angle onto 0..1.
	/// </summary>
	private float _angle;

		//Минимальный угол регулятора
		public float
				min_angle = -135;
    
		//Максимальный угол регулятора
		public float
				max_angle = 135;

		//Чувствительность при перетаскивании
		public float
				drag_amount = 0.005f;

		///<summary>
		///Область взаимодействия
		///</summary>
		[Range (0.0f, 1.0f)]
		public float
				collider_scale = 1.0f;

		///<summary>
		///Пользовательские настройки для регулятора
		///</summary>
		public List<EventDelegate> OnValueChange = new List<EventDelegate> ();

	
		/// <summary>
		/// The collider radius is half the foreground sprite width times collider_scale. For
		/// example, width 200 and scale 0.5 give a radius of 50. A SphereCollider is added if none
		/// exists.
		/// </summary>
		void Start ()
		{
				/* Устанвка радиуса коллайдера в коллайдер*/

				//Если есть компонет, берем его
				SphereCollider colltmp = gameObject.GetComponent<SphereCollider> ();
		
				//Если нет, добавляем в качестве компонента
				if (colltmp == null)
						colltmp = gameObject.AddComponent<SphereCollider> ();
		
				//Устанавливаем и/или изменяем параметры радиуса сферического коллайдера
				colltmp.radius = (foreground.GetComponent<UISprite> ().width / 2f) * collider_scale;
				
				//Корректировка угла до позиции автонастройки
				value = default_value;
		
		}
	
	//Переменная значения регулятора
		public float
				value {
				// With the defaults -135..135, an angle of 0 gives 0.5 and 135 gives 1.
				get {
						//Расчитываем долю от пройденного угла на общем интервале
						return (_angle - min_angle) / (max_angle - min_angle);
				}
				set {

						// Clamped to 0..1, so drags past either end stop there. Notify fires on
						// every set, even when the value is unchanged.
						float normalized_value;
			
						//Ограничение до 0, если меньше 0
						if (value < 0.0f)
								normalized_value = 0.0f;
						//Ограничение до 1, если больше 1
						else if (value > 1.0f)
								normalized_value = 1.0f;
						//В остальных случаях позволяем регулятору быть в ином положении
						else
								normalized_value = value;
			
						//Настройка угла спрайта регулятора
						angle = min_angle + (max_angle - min_angle) * normalized_value;
						
			
						//Нотификация настроек
						Notify ();
				}
		}

		///<summary>
		///Угол поворота спрайта
		///</summary>
		float angle {

				//Получение значения перменной внутреннего угла
				get {
						return _angle;
				}
				// The sprite is turned by the difference from the stored angle, so _angle must be
				// updated after each rotation and always match the sprite's accumulated turn.
				set {
			
			
						//Поворот спрайта вокруг собственного центра
						foreground.RotateAround (foreground.position, new Vector3 (0, 0, 1), _angle
				 - value);
			
						//Фиксируем угол который проделал спрайт
						_angle = value;
				}
		}

        
		///<summary>
		///Callback события при перетаскивании
		///</summary>
		void OnDrag (Vector2 delta)
		{
				// Only vertical drag counts. With drag_amount 0.005, 200 pixels of drag covers the
				// full 0..1 range.
    
				value += delta.y * drag_amount;
	}
    
	
    
		//Реакция на двойное нажатие
		void OnDoubleClick ()
		{
				// A double tap returns the knob to its default position.
				value = default_value;
		}
    
		///<summary>
		///Выполняет пользовательские настройки регулятора
		///</summary>
		void Notify ()
		{  
				// Runs the callbacks assigned in the inspector.
				if (EventDelegate.IsValid (OnValueChange))
						EventDelegate.Execute (OnValueChange);
		}
}
