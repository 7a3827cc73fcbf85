/*
 * A radio button that holds an AxisAction and shows that action's ToString text, with no margin,
 * text before the image and automatic sizing.
 */
namespace _tortaNor
{
	using System.Windows.Forms;

	public class RadioButtonImage : RadioButton
	{
		public RadioButtonImage()
		{
			Margin = new Padding(0, 0, 0, 0);
			TextImageRelation = TextImageRelation.TextBeforeImage;
			AutoSize = true;
		}

		private AxisAction m_axisAction;
		public AxisAction AxisAction
		{
			get { return m_axisAction; }
			set
			{
				// The object casts compare references and bypass any overloaded operator;
				// assigning null keeps the previous Text.
				if ((object)m_axisAction != (object)value)
				{
					m_axisAction = value;
					if (m_axisAction != null)
					{
						if (Text != m_axisAction.ToString())
							Text = m_axisAction.ToString();
					}
				}
			}
		}
	}
}
