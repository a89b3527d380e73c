// Stand-in for UnityEngine.Behaviour (Unity 4 engine): a component that can be enabled; OnEnable/OnDisable.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				Host.RefreshState(this);
			}
		}

		internal void SetEnabledRaw(bool value) { m_enabled = value; }
	}
}
