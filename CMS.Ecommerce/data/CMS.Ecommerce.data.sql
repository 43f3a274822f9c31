-- Rows of the e-commerce module, inserted on the first use of an empty database: the global email
-- templates of the order notifications.

INSERT INTO CMS_EmailTemplate (EmailTemplateName, EmailTemplateSiteID, EmailTemplateText) VALUES
('Ecommerce.OrderNotificationToCustomer', NULL,
'<html><body>
<p>{%thankyoutext%}</p>
<h2>Invoice {%INVOICENUMBER%}</h2>
<p>Order date: {%ORDERDATE%}</p>
<p>Organization ID: {%ORGANIZATIONID%}<br />Tax registration ID: {%TAXREGISTRATIONID%}</p>
<h3>Billing address</h3>
{%BILLINGADDRESS%}
<h3>Shipping address</h3>
{%SHIPPINGADDRESS%}
<p>Payment option: {%PAYMENTOPTION%}</p>
{%PRODUCTLIST%}
<p>Shipping: {%TOTALSHIPPING%}</p>
<h3>Taxes</h3>
{%TAXRECAPITULATION%}
<p><strong>Total price: {%TOTALPRICE%}</strong></p>
<p><a href="{%applicationurl%}">{%applicationurl%}</a></p>
</body></html>'),
('Ecommerce.OrderNotificationToAdmin', NULL,
'<html><body>
<h2>New order, invoice {%INVOICENUMBER%}</h2>
<p>Order date: {%ORDERDATE%}</p>
<p>Organization ID: {%ORGANIZATIONID%}<br />Tax registration ID: {%TAXREGISTRATIONID%}</p>
<h3>Billing address</h3>
{%BILLINGADDRESS%}
<h3>Shipping address</h3>
{%SHIPPINGADDRESS%}
<p>Payment option: {%PAYMENTOPTION%}</p>
{%PRODUCTLIST%}
<p>Shipping: {%TOTALSHIPPING%}</p>
<h3>Taxes</h3>
{%TAXRECAPITULATION%}
<p><strong>Total price: {%TOTALPRICE%}</strong></p>
<p><a href="{%applicationurl%}">{%applicationurl%}</a></p>
</body></html>');
