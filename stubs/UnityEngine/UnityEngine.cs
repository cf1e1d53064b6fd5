// A stand-in for the Unity engine, which hosts the game and is not here. It holds only what the
// game's code calls: markers, objects, components, transforms and Resources.Load. It has no
// frames, lifecycle calls or rendering, and Destroy takes effect at once.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	#region Markers
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute( string tooltip )
		{
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute( float min, float max )
		{
		}
	}

	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
	public class RequireComponent : Attribute
	{
		internal readonly Type m_type;

		public RequireComponent( Type type )
		{
			m_type = type;
		}
	}
	#endregion

	#region Objects
	public class Object
	{
		private bool m_destroyed;

		public string name { get; set; }

		/// <summary>
		/// False for null and for a destroyed object, as the engine's own check is.
		/// </summary>
		public static implicit operator bool( Object obj )
		{
			return ( ( object )obj != null ) && !obj.m_destroyed;
		}

		public static void Destroy( Object obj )
		{
			obj.m_destroyed = true;
		}

		public static void Destroy( Object obj, float delay )
		{
			Destroy( obj );
		}

		public static GameObject Instantiate( GameObject original )
		{
			return new GameObject( original.name );
		}
	}

	public class GameObject : Object
	{
		private List<Component> m_components = new List<Component>( );

		public GameObject( string name )
		{
			this.name = name;
			transform = new Transform( );
			transform.gameObject = this;
		}

		public Transform transform { get; private set; }

		public T GetComponent<T>( ) where T : Component
		{
			for ( int i = 0; i < m_components.Count; i++ )
			{
				if ( m_components[ i ] is T )
				{
					return ( T )m_components[ i ];
				}
			}
			return null;
		}

		public T AddComponent<T>( ) where T : Component
		{
			return ( T )AddComponent( typeof( T ) );
		}

		private Component AddComponent( Type type )
		{
			// Components that the type requires come first, once each.
			foreach ( RequireComponent required in type.GetCustomAttributes( typeof( RequireComponent ), true ) )
			{
				if ( !m_components.Exists( c => required.m_type.IsInstanceOfType( c ) ) )
				{
					AddComponent( required.m_type );
				}
			}

			var component = ( Component )Activator.CreateInstance( type );
			component.gameObject = this;
			m_components.Add( component );
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>( ) where T : Component
		{
			return gameObject.GetComponent<T>( );
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class ScriptableObject : Object
	{
	}

	public class Transform : Component
	{
		private Transform m_parent;
		private List<Transform> m_children = new List<Transform>( );

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if ( m_parent != null )
				{
					m_parent.m_children.Remove( this );
				}
				m_parent = value;
				if ( m_parent != null )
				{
					m_parent.m_children.Add( this );
				}
			}
		}

		public Transform Find( string name )
		{
			for ( int i = 0; i < m_children.Count; i++ )
			{
				if ( m_children[ i ].gameObject.name == name )
				{
					return m_children[ i ];
				}
			}
			return null;
		}
	}
	#endregion

	public static class Resources
	{
		/// <summary>
		/// An asset is found when Resources/&lt;path&gt;.asset lies beside the running program.
		/// </summary>
		public static T Load<T>( string path ) where T : Object, new()
		{
			if ( !File.Exists( Path.Combine( AppContext.BaseDirectory, "Resources", path + ".asset" ) ) )
			{
				return null;
			}
			return new T { name = Path.GetFileName( path ) };
		}
	}
}

namespace UnityEngine.Serialization
{
	public class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute( string oldName )
		{
		}
	}
}
